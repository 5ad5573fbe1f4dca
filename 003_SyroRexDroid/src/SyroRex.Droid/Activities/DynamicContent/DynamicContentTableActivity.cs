/*
 * Lists a content table loaded from the asset file named by the navigation parameter; MainActivity
 * passes coffeeworld.json or service.json. Each row shows the item's localized title and is
 * disabled when the item is not selectable. A tap on a selectable item opens the view its Action
 * names if the Android navigation service has that view configured, and otherwise opens the
 * presenter with the item.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid.Adapters;
using SyroRex.Model.DynamicContent;
using SyroRex.Services.DynamicContentService;
using SyroRex.Services.Localization;

namespace SyroRex.Droid.Activities.DynamicContent
{
    /// <summary>
    /// A table of content (coffee world, service) read from an asset: an item that names a view opens it, another
    /// item opens its page.
    /// </summary>
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DynamicContentTableActivity : ActivityBase
    {
        private RecyclerView RecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerview) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.recyclerview));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_dynamic_content_table);

            // LoadTable reads and parses the asset's JSON synchronously, on the UI thread.
            Model.DynamicContent.DynamicContent content = Ioc.Default.GetRequiredService<DynamicContentService>().LoadTable(Navigation.GetAndRemoveParameter<string>(Intent));

            InitializeToolbar(Localization.GetString(content.Title), true);
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecyclerView.SetAdapter(new RowAdapter<DynamicContentItem>(content.Items, Bind, ItemSelected));
        }

        private static void Bind(RowViewHolder row, DynamicContentItem item)
        {
            row.Title.Text = Ioc.Default.GetRequiredService<ILocalizationService>().GetString(item.Title);
            row.ItemView.Enabled = item.Selectable;
        }

        private void ItemSelected(DynamicContentItem item)
        {
            // Taps on non-selectable items are ignored here as well as through the disabled row.
            if (!item.Selectable)
            {
                return;
            }

            // == true turns the null from a navigation service of another type into false, which
            // falls back to the presenter; an Action naming a configured view opens that view, and
            // any other Action, such as a web address, goes to the presenter.
            if ((Navigation as AndroidNavigationService)?.IsConfigured(item.Action) == true)
            {
                Navigation.NavigateTo(item.Action);
            }
            else
            {
                Navigation.NavigateTo(NavigationViews.DynamicContentPresenter, item);
            }
        }
    }
}
