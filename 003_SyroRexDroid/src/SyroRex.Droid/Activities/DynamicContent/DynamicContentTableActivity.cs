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

            Model.DynamicContent.DynamicContent content = Ioc.Default.GetRequiredService<DynamicContentService>().LoadTable(Navigation.GetAndRemoveParameter<string>(Intent));

            InitializeToolbar(Localization.GetString(content.Title), true);
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecyclerView.SetAdapter(new DynamicContentAdapter(content.Items, ItemSelected));
        }

        private void ItemSelected(DynamicContentItem item)
        {
            if ((Navigation as AndroidNavigationService)?.IsConfigured(item.Action) == true)
            {
                Navigation.NavigateTo(item.Action);
            }
            else
            {
                Navigation.NavigateTo(NavigationViews.DynamicContentPresenter, item);
            }
        }

        private class DynamicContentAdapter : RecyclerView.Adapter
        {
            private readonly IList<DynamicContentItem> _items;
            private readonly Action<DynamicContentItem> _itemSelected;

            public DynamicContentAdapter(IList<DynamicContentItem> items, Action<DynamicContentItem> itemSelected)
            {
                _items = items;
                _itemSelected = itemSelected;
            }

            public override int ItemCount => _items.Count;

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                return RowViewHolder.Inflate(parent, Resource.Layout.listitem_row);
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                DynamicContentItem item = _items[position];
                RowViewHolder row = (RowViewHolder)holder;

                row.Title.Text = Ioc.Default.GetRequiredService<ILocalizationService>().GetString(item.Title);
                row.ItemView.Enabled = item.Selectable;
                row.ItemView.Tag = position;
                row.ItemView.Click -= ItemClicked;
                row.ItemView.Click += ItemClicked;
            }

            private void ItemClicked(object sender, EventArgs e)
            {
                DynamicContentItem item = _items[(int)((View)sender).Tag];
                if (item.Selectable)
                {
                    _itemSelected(item);
                }
            }
        }
    }
}
