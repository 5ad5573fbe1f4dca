using System;
using System.IO;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using SyroRex.Services.AppSettings;
using SyroRex.Services.Localization;

namespace SyroRex.Tests.Core
{
    /// <summary>
    /// The core's texts for the factories, which take them from <see cref="Ioc.Default"/>: the services configured
    /// there by another part of the tests, else the core's own settings and localization services.
    /// </summary>
    internal static class CoreServices
    {
        private static readonly object Sync = new object();

        public static ILocalizationService Localization
        {
            get
            {
                lock (Sync)
                {
                    try
                    {
                        return Ioc.Default.GetRequiredService<ILocalizationService>();
                    }
                    catch (InvalidOperationException)
                    {
                        var services = new ServiceCollection();
                        services.AddSingleton<IAppSettingsService>(new AppSettingsService(TempFile("appsettings.json")));
                        services.AddSingleton<ILocalizationService>(p => new LocalizationService(p.GetRequiredService<IAppSettingsService>(), null));
                        Ioc.Default.ConfigureServices(services.BuildServiceProvider());
                        return Ioc.Default.GetRequiredService<ILocalizationService>();
                    }
                }
            }
        }

        public static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), "syrorex-core-tests", Guid.NewGuid().ToString("N"), name);
        }
    }
}
