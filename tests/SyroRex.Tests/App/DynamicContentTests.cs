/*
 * Checks the two lists shown by DynamicContentTableActivity: coffee world pages and service
 * entries. The first test writes a page into a temp folder and serves it with a ContentServer on a
 * free loopback port. It points the app at that server through an environment variable, then opens
 * rows with OpenPage, which clicks a row, reads the presenter's text and closes the presenter.
 * Rewriting the file, stopping the server and building a new DynamicContentService show which text
 * each later load returns. The second test clicks the service rows in order and checks which
 * activity each one opens.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid;
using SyroRex.Droid.Activities.DynamicContent;
using SyroRex.Droid.Util;
using SyroRex.Model.DynamicContent;
using SyroRex.Services.DynamicContentService;
using Xunit;

namespace SyroRex.Tests.App
{
    /// <summary>
    /// The coffee world and the service list: pages from the assets and from the content server (the loopback stand-in),
    /// kept in the cache; service entries that open their screens.
    /// </summary>
    [Collection("App")]
    public class DynamicContentTests
    {
        [Fact]
        public void CoffeeWorldShowsAssetAndWebPagesAndTheCachedPageWithoutTheServer()
        {
            AppHost.Start();
            string folder = Directory.CreateTempSubdirectory("syrorex-content-").FullName;
            string page = Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "coffeeworld")).FullName, "news.txt");
            File.WriteAllText(page, "Neu: der Cortado");
            var server = new ContentServer.ContentServer(folder, FreePort());
            server.Start();
            // The variable is set before the table is opened, so the coffee-world rows are loaded
            // while this server's address is in place.
            Environment.SetEnvironmentVariable(AndroidHttpClientFactory.ContentUrlVariable, server.Address.ToString());

            ActivityStack.Top.FindViewById<Button>(Resource.Id.button_coffee_world).PerformClick();
            AppHost.RunUi();
            RecyclerView table = Assert.IsType<DynamicContentTableActivity>(ActivityStack.Top).FindViewById<RecyclerView>(Resource.Id.recyclerview);
            // The table holds three rows: row 0 is compared with an asset, row 2 with the served
            // page.
            Assert.Equal(3, table.Children.Count());
            using (var asset = new StreamReader(Ioc.Default.GetRequiredService<IAssetManager>().Open("coffeeworld/beans.txt")))
            {
                // Row 0's text must equal the asset file read directly through IAssetManager.
                Assert.Equal(asset.ReadToEnd(), OpenPage(table, 0));
            }

            Assert.Equal("Neu: der Cortado", OpenPage(table, 2));
            // Rewriting the file and opening row 2 again gives the new text, so each open asks the
            // server again rather than showing the first answer.
            File.WriteAllText(page, "Neu: der Flat White");
            Assert.Equal("Neu: der Flat White", OpenPage(table, 2));

            server.Dispose();
            // After the server is disposed, the row still shows the last text it fetched.
            Assert.Equal("Neu: der Flat White", OpenPage(table, 2));
            // A new service over the same asset manager and client factory still returns that
            // text, so it does not depend on the first service object.
            var restarted = new DynamicContentService(Ioc.Default.GetRequiredService<IAssetManager>(), Ioc.Default.GetRequiredService<SyroRex.Services.DynamicContentService.IHttpClientFactory>());
            var news = new DynamicContentItem(3, "Neuigkeiten", DynamicContentType.Web, "coffeeworld/news.txt", true);
            Assert.Equal("Neu: der Flat White", AppHost.Pump(restarted.LoadContent(news)));
            var missing = new DynamicContentItem(4, "Neuigkeiten", DynamicContentType.Web, "coffeeworld/missing.txt", true);
            // A path that was never fetched and cannot be served yields null.
            Assert.Null(AppHost.Pump(restarted.LoadContent(missing)));

            ActivityStack.Top.Finish();
            AppHost.RunUi();
            Assert.Empty(AppHost.Errors);
        }

        [Fact]
        public void ServiceEntriesOpenTheirScreens()
        {
            AppHost.Start();
            ActivityStack.Top.FindViewById<Button>(Resource.Id.button_service).PerformClick();
            AppHost.RunUi();
            RecyclerView table = Assert.IsType<DynamicContentTableActivity>(ActivityStack.Top).FindViewById<RecyclerView>(Resource.Id.recyclerview);
            Type[] screens = { typeof(CreateRecipeActivity), typeof(MyCoffeesActivity), typeof(CoffeeSymbolActivity), typeof(CoffeeMachineStatisticsActivity), typeof(CoffeeMachineSettingsActivity) };

            // Row i must open screens[i]; each screen is finished before the next click, so the
            // table is on top for every row.
            for (int row = 0; row < screens.Length; row++)
            {
                table.GetChildAt(row).PerformClick();
                AppHost.RunUi();
                Assert.IsType(screens[row], ActivityStack.Top);
                ActivityStack.Top.Finish();
                AppHost.RunUi();
            }

            ActivityStack.Top.Finish();
            AppHost.RunUi();
            Assert.Empty(AppHost.Errors);
        }

        private static string OpenPage(RecyclerView table, int row)
        {
            table.GetChildAt(row).PerformClick();
            AppHost.RunUi();
            // Fails unless the click opened the presenter; its text is read before the presenter
            // is finished.
            DynamicContentPresenterActivity presenter = Assert.IsType<DynamicContentPresenterActivity>(ActivityStack.Top);
            string text = presenter.FindViewById<TextView>(Resource.Id.textview_content).Text;
            presenter.Finish();
            AppHost.RunUi();
            return text;
        }

        private static int FreePort()
        {
            // Port 0 lets the system choose a free port; the listener is stopped so the
            // ContentServer can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
