/*
 * Two abstract bases let a coffee grid screen supply its items either synchronously or through a
 * Task; both put the items into GridView through a CoffeeGridAdapter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using Xamarin.Forms.Platform.Android;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SyroRex.Droid;

public abstract class CoffeesActivityAsync : CoffeesActivity
{
    internal abstract Task<List<GridItem>> GetGridItemsAsync();

    /// <summary>
    /// The adapter is assigned only after the await completes, so the grid stays empty until then.
    /// </summary>
    internal override async void InitializeBindings()
    {
        List<GridItem> gridItems = await GetGridItemsAsync();

        GridView.Adapter = new CoffeeGridAdapter(gridItems);
    }
}

public abstract class CoffeesActivitySync : CoffeesActivity
{
    internal abstract List<GridItem> GetGridItems();

    internal override void InitializeBindings()
    {
        GridView.Adapter = new CoffeeGridAdapter(GetGridItems());
    }
}
