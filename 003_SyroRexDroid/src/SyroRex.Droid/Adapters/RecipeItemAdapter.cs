/*
 * Shows the items of a recipe as a recycler list and reports each user change through
 * ValueChanged, without writing anything itself. Fluid items get a seek bar, and look-up items get
 * a row whose tap opens a single-choice dialog. The cappuccino look-up item gets a toggle backed
 * by a view model kept per item. Each handler finds its item through the list index stored in the
 * view's Tag, and UpdateRecipeItems rebinds all rows once the caller has changed the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using SyroRex.Droid.Adapters;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Services.Localization;
using SyroRex.ViewModel.CoffeeRecipe;

namespace SyroRex.Droid
{
    /// <summary>
    /// Rows of a recipe's items: amounts on a seek bar, selectable values in a dialog and the cappuccino's way of
    /// preparation as a toggle. Each change raises <see cref="ValueChanged"/> with <see cref="RecipeChangedEventArgs"/>.
    /// </summary>
    public class RecipeItemAdapter : RecyclerView.Adapter
    {
        private const int FluidView = 0;
        private const int LookUpView = 1;
        private const int WayOfPreparationView = 2;

        private readonly List<IRecipeItem> _recipeItems;
        /// <summary>
        /// One view model per cappuccino item, so each is created and initialised once and only
        /// updated on later binds.
        /// </summary>
        private readonly Dictionary<IRecipeItem, CappuccinoConnaisseurViewModel> _cappuccinoViewModels = new Dictionary<IRecipeItem, CappuccinoConnaisseurViewModel>();

        public event EventHandler ValueChanged;

        public RecipeItemAdapter(List<IRecipeItem> recipeItems)
        {
            _recipeItems = recipeItems;
        }

        /// <summary>
        /// Shows the items' current values (after the recipe updaters changed them).
        /// </summary>
        public void UpdateRecipeItems()
        {
            NotifyDataSetChanged();
        }

        #region RecyclerView.Adapter

        public override int ItemCount => _recipeItems.Count;

        public override int GetItemViewType(int position)
        {
            IRecipeItem item = _recipeItems[position];
            // Checked first, because the cappuccino item is itself a look-up item and would
            // otherwise get the plain row.
            if (item is RecipeItemLookUp && item.ItemColour == ItemColour.CappuccinoConnaisseur)
            {
                return WayOfPreparationView;
            }

            return item is RecipeItemFluid ? FluidView : LookUpView;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch (viewType)
            {
                case FluidView:
                    return RowViewHolder.Inflate(parent, Resource.Layout.listitem_recipe_item);
                case WayOfPreparationView:
                    return RowViewHolder.Inflate(parent, Resource.Layout.listitem_way_of_preparation);
                default:
                    return RowViewHolder.Inflate(parent, Resource.Layout.listitem_row);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            IRecipeItem item = _recipeItems[position];
            RowViewHolder row = (RowViewHolder)holder;

            // Hidden items stay in the list but collapse to no height, so positions and Tag
            // indices stay valid.
            row.ItemView.Visibility = item.IsVisible ? ViewStates.Visible : ViewStates.Gone;
            row.Title.Text = item.ItemName;

            switch (item)
            {
                case RecipeItemFluid fluid:
                    BindFluid(row, fluid);
                    break;
                case RecipeItemLookUp lookUp when item.ItemColour == ItemColour.CappuccinoConnaisseur:
                    BindWayOfPreparation(row, lookUp);
                    break;
                case RecipeItemLookUp lookUp:
                    BindLookUp(row, lookUp);
                    break;
            }
        }

        #endregion

        #region Bindings

        private void BindFluid(RowViewHolder row, RecipeItemFluid fluid)
        {
            SeekBar seekBar = row.ItemView.FindViewById<SeekBar>(Resource.Id.seekbar_value);

            row.Value.Text = $"{fluid.CurrentValue} ml";
            // The bar counts from FluidMin: with min 20, max 240 and a current value of 120 ml,
            // Max is 220 and Progress is 100.
            seekBar.Max = fluid.FluidMax - fluid.FluidMin;
            // Values outside the range are shown at the nearest end of the bar.
            seekBar.Progress = Math.Clamp(fluid.CurrentValue - fluid.FluidMin, 0, seekBar.Max);
            // Only an enabled, writable item can be dragged.
            seekBar.Enabled = fluid.Enabled && fluid.IsWritable;
            // Remove then add keeps one handler per recycled bar.
            seekBar.ProgressChanged -= SeekBarProgressChanged;
            seekBar.ProgressChanged += SeekBarProgressChanged;
            // IndexOf finds the first equal item, which is this row's item as long as each item
            // appears once.
            seekBar.Tag = _recipeItems.IndexOf(fluid);
        }

        private void SeekBarProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            // Ignores changes made by binding (FromUser is false) and tags that do not point at a
            // fluid item.
            if (!e.FromUser || !(_recipeItems[(int)e.SeekBar.Tag] is RecipeItemFluid fluid))
            {
                return;
            }

            // Undoes the offset: progress 100 with min 20 gives 120 ml. The ml label is updated on
            // the next bind, not here.
            fluid.CurrentValue = fluid.FluidMin + e.Progress;
            OnValueChanged(fluid);
        }

        private void BindLookUp(RowViewHolder row, RecipeItemLookUp lookUp)
        {
            // Label of the key whose bytes equal the selected value; the text is null when none
            // matches.
            row.Value.Text = lookUp.SelectableValues.FirstOrDefault(v => v.Key.SequenceEqual(lookUp.SelectedValue)).Value;
            row.ItemView.Click -= LookUpClicked;
            row.ItemView.Click += LookUpClicked;
            row.ItemView.Tag = _recipeItems.IndexOf(lookUp);
        }

        private void LookUpClicked(object sender, EventArgs e)
        {
            View view = (View)sender;
            if (!(_recipeItems[(int)view.Tag] is RecipeItemLookUp lookUp))
            {
                return;
            }

            // Same kind of dialog as in the settings list, but a choice only changes the item and
            // raises ValueChanged.
            List<byte[]> keys = lookUp.SelectableValues.Keys.ToList();
            ILocalizationService localization = Ioc.Default.GetRequiredService<ILocalizationService>();
            AlertDialog dialog = null;
            dialog = new AlertDialog.Builder(view.Context)
                ?.SetTitle(lookUp.ItemName)
                ?.SetSingleChoiceItems(lookUp.SelectableValues.Values.ToArray(), keys.FindIndex(k => k.SequenceEqual(lookUp.SelectedValue)), (s, args) =>
                {
                    // Picking an entry closes the dialog at once; Cancel leaves the item
                    // unchanged.
                    lookUp.SelectedValue = keys[args.Which];
                    dialog?.Dismiss();
                    OnValueChanged(lookUp);
                })
                ?.SetNegativeButton(localization.GetString("App_Cancel"), (s, args) => { })
                ?.Show();
        }

        private void BindWayOfPreparation(RowViewHolder row, RecipeItemLookUp lookUp)
        {
            if (!_cappuccinoViewModels.TryGetValue(lookUp, out CappuccinoConnaisseurViewModel viewModel))
            {
                viewModel = new CappuccinoConnaisseurViewModel();
                // The view model is given a callback that raises ValueChanged for this item.
                viewModel.Init(lookUp, () => OnValueChanged(lookUp));
                _cappuccinoViewModels[lookUp] = viewModel;
            }
            else
            {
                // Later binds pass the item to Update instead of creating a new view model.
                viewModel.Update(lookUp);
            }

            // The image shows milk first or coffee first, according to the view model.
            row.ItemView.FindViewById<ImageView>(Resource.Id.imageview_preparation)
                .SetImageResource(viewModel.MilkBeforeCoffee ? Resource.Drawable.ic_combined_erst_milch : Resource.Drawable.ic_combined_erst_kaffee);
            row.ItemView.FindViewById<TextView>(Resource.Id.textview_first_step).Text = viewModel.FirstStepLabel;
            row.ItemView.FindViewById<TextView>(Resource.Id.textview_second_step).Text = viewModel.SecondStepLabel;
            row.ItemView.Click -= WayOfPreparationClicked;
            row.ItemView.Click += WayOfPreparationClicked;
            row.ItemView.Tag = _recipeItems.IndexOf(lookUp);
        }

        private void WayOfPreparationClicked(object sender, EventArgs e)
        {
            // A tap toggles the order through the view model's command; the view model exists
            // because binding created it.
            if (_cappuccinoViewModels.TryGetValue(_recipeItems[(int)((View)sender).Tag], out CappuccinoConnaisseurViewModel viewModel))
            {
                viewModel.ToggleMilkBeforeCommand.Execute(null);
            }
        }

        #endregion

        private void OnValueChanged(IRecipeItem item)
        {
            // Without a subscriber, the change is only kept in the item.
            ValueChanged?.Invoke(this, new RecipeChangedEventArgs(item));
        }
    }
}
