/*
 * Edits one of the user's own MyCoffee recipes. It shows the recipe's icon and name and lets the
 * user rename it, pick a new icon, replace it with a default recipe, customize it, delete it or
 * save it to the coffee machine. The recipe arrives as a navigation parameter in OnCreate. It can
 * later be replaced by a CreateCoffeeRecipeMessage sent under the CustomizeCoffeeActivity token.
 * The rename, icon, delete and save commands are enabled only while a recipe is present, so each
 * change of _recipe is followed by InitCommands to re-evaluate them.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using SyroRex.Adapters.Communication;
using SyroRex.Model;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Droid;
using SyroRex.Droid.Util;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using SyroRex.Services.RecipeService;
using SyroRex.Services.NavigationService;
using AndroidHUD;

namespace SyroRex.Droid
{
    using Resources = Android.Content.Res.Resources;
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    class CreateCoffeeActivity : ActivityBase
    {
        /// <summary>
        /// Null when the screen opens without a recipe. The four guarded commands then stay
        /// disabled until a message supplies one.
        /// </summary>
        private ICoffeeRecipe? _recipe;

        /// <summary>
        /// These four are kept as fields, unlike the create and change commands, so that
        /// InitCommands can refresh their CanExecute state.
        /// </summary>
        private RelayCommand? _changeNameCommand;
        private RelayCommand? _changeSymbolCommand;
        private RelayCommand? _deleteCommand;
        private RelayCommand? _saveCommand;

        protected override void OnCreate(Bundle? bundle)
        {
            base.OnCreate(bundle);

            // The layout must be set before InitializeView and the view properties run, because
            // those look up views and throw NotFoundException when a view is absent.
            SetContentView(Resource.Layout.activity_createcoffee);

            InitializeView();
            InitializeToolbar(Localization.GetString("App_Nav_CreateRecipe"), true);

            // The recipe may be null here. ChangeRecipe and the CanExecute predicates both handle
            // that case.
            _recipe = Navigation.GetAndRemoveParameter<ICoffeeRecipe>(Intent!);

            // For EF6xxx models the delete button is hidden but keeps its space (Invisible), while
            // the icon row is removed from the layout (Gone). Other models show both.
            if (Ioc.Default.GetRequiredService<ICoffeeMachineConnector>().SelectedCoffeeMachineModel.ToModelFamily() == TalraroModelFamily.EF6xxx)
            {
                ButtonReset.Visibility = ViewStates.Invisible;
                LayoutChangeSymbol.Visibility = ViewStates.Gone;
            } else
            {
                ButtonReset.Visibility = ViewStates.Visible;
                LayoutChangeSymbol.Visibility = ViewStates.Visible;
            }

            InitializeBindings();

            // Only messages sent with the token nameof(CustomizeCoffeeActivity) reach this
            // handler. The messenger holds this recipient weakly, and OnDestroy removes the
            // registration.
            WeakReferenceMessenger.Default.Register<CreateCoffeeActivity, CreateCoffeeRecipeMessage, string>(this, nameof(CustomizeCoffeeActivity), (r, m) => r.OnCreateCoffeeRecipeMessage(m));
            // Re-evaluates CanExecute now that the commands exist and _recipe has been read.
            InitCommands();
        }

        private void InitializeBindings()
        {
            _changeNameCommand = new RelayCommand(ChangeName, () => _recipe != null);
            AddCommand(CommandRegister.Create(_changeNameCommand, LayoutChangeName));

            // The same recipe object goes to the AllCoffeeIcons screen, which changes its icon in
            // place. OnResume then shows the new icon.
            _changeSymbolCommand = new RelayCommand(
                () => Navigation.NavigateTo(NavigationViews.AllCoffeeIcons, _recipe), 
                () => _recipe != null);
            AddCommand(
                CommandRegister.Create(_changeSymbolCommand, LayoutChangeSymbol));

            _deleteCommand = new RelayCommand(Delete, () => _recipe != null);
            AddCommand(CommandRegister.Create(_deleteCommand, ButtonReset));

            _saveCommand = new RelayCommand(Save, () => _recipe != null);
            AddCommand(CommandRegister.Create(_saveCommand, ButtonSave));

            // Create and change have no CanExecute guard because both also work without a recipe.
            AddCommand(CommandRegister.Create(new RelayCommand(CreateRecipe), LayoutCreateRecipe));
            AddCommand(CommandRegister.Create(new RelayCommand(ChangeRecipe), LayoutChangeRecipe));
        }

        private void ChangeName()
        {
            // The field is prefilled with the current name, or with MyCoffee when there is no
            // recipe.
            var input = new EditText(this)
            {
                Text = _recipe?.RecipeName ?? "MyCoffee"
            };

            var alert = new AlertDialog.Builder(this);

            alert?.SetTitle(Localization.GetString("App_Maintenance_MyCoffeChangeName"));
            alert?.SetMessage(Localization.GetString("App_Maintenance_MyCoffeChangeNameSubtitle"));

            alert?.SetView(input);

            // The new name changes only the local recipe and the title, and it reaches the machine
            // only through Save. Empty input is accepted as it is.
            alert?.SetPositiveButton(Localization.GetString("App_Ok"), (b, c) =>
            {
                RunOnUiThread(() =>
                {
                    if (_recipe != null)
                    {
                        _recipe.RecipeName = input.Text;
                        CoffeeTitle.Text = _recipe.RecipeName;
                    }
                });
            });

            alert?.SetNegativeButton(Localization.GetString("App_Cancel"), (sender, e) => { });
            alert?.Show();

        }

        private void CreateRecipe()
        {
            // The current recipe, possibly null, travels as the first array element.
            // DefaultCoffeesActivity reads it as a MyCoffee to choose the slot address for the new
            // recipe.
            Navigation.NavigateToForResult(NavigationViews.DefaultCoffees, 0, new object[] { _recipe });
        }

        private void ChangeRecipe()
        {
            if (_recipe is not null)
            {
                // With a recipe, the customize screen opens directly on it. Without one, the user
                // first chooses a default recipe to start from.
                Navigation.NavigateToForResult(NavigationViews.CustomizeCoffee, 0, new object[] { _recipe, "change_mycoffee" });
            }
            else
            {
                Navigation.NavigateToForResult(NavigationViews.DefaultCoffees, 0, null);
            }
        }
        
        private void Delete()
        {
            var alert = new AlertDialog.Builder(this);

            alert?.SetTitle(Localization.GetString("App_Delete"));
            alert?.SetMessage(Localization.GetString("App_Maintenance_MyCoffeDeleteConfirmation"));

            // Deletion runs asynchronously behind a progress HUD. Afterwards the deleted recipe
            // object is still handed back to the caller with an Ok result.
            alert?.SetPositiveButton(Localization.GetString("App_Delete"), async (b, c) =>
            {
                AndHUD.Shared.Show(this);
                await Ioc.Default.GetRequiredService<IRecipeService>().DeleteMyCoffeeRecipe(_recipe!);
                AndHUD.Shared.Dismiss(this);
                Navigation.GoBackWithResult(ResultCode.Ok, _recipe);
            });
            alert?.SetNegativeButton(Localization.GetString("App_Cancel"), (senderAlert, args) => { });
            alert?.Show();
        }

        /// <summary>
        /// Declared async void to fit RelayCommand's parameterless action. Failures from loading or
        /// sending are caught below and turned into an error dialog.
        /// </summary>
        private async void Save()
        {
            AndHUD.Shared.Show(this);
            try
            {
                // the amounts as the machine keeps them, so that only name and icon change
                await Ioc.Default.GetRequiredService<IRecipeService>().LoadRecipeWithRecipeItems(_recipe!, false);
                await Ioc.Default.GetRequiredService<IRecipeService>().SendRecipeToCoffeeMachine(_recipe!);
            }
            catch (Exception)
            {
                // On failure the HUD is closed and a generic machine error is shown. The screen
                // stays open and keeps the local edits, so the user can retry.
                AndHUD.Shared.Dismiss(this);
                new AlertDialog.Builder(this)?.SetTitle(Localization.GetString("App_Error"))?
                    .SetMessage(Localization.GetString("App_CoffeemachineMessage_0"))?
                    .SetNeutralButton(Localization.GetString("App_Ok"), (sender, e) => { })?
                    .Show();
                return;
            }
            AndHUD.Shared.Dismiss(this);
            // Only a successful send leaves the screen with an Ok result.
            Navigation.GoBackWithResult(ResultCode.Ok, _recipe);
        }

        private void OnCreateCoffeeRecipeMessage(CreateCoffeeRecipeMessage message)
        {
            // Takes the recipe sent by the customize screen, refreshes the icon and title, and
            // then re-enables the guarded commands through InitCommands.
            _recipe = message.Recipe;
            CoffeeIcon.SetImageResource(CoffeeIconTransformer.TransformToResource(_recipe.RecipeIcon));
            CoffeeTitle.Text = _recipe.RecipeName;
            InitCommands();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unregistering with the same token stops further messages to this destroyed activity.
            WeakReferenceMessenger.Default.Unregister<CreateCoffeeRecipeMessage, string>(this, nameof(CustomizeCoffeeActivity));
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Refreshing on every return makes edits done in place by other screens, such as a new
            // icon, show up.
            if (_recipe != null)
            {
                CoffeeIcon.SetImageResource(CoffeeIconTransformer.TransformToResource(_recipe.RecipeIcon));
                CoffeeTitle.Text = _recipe.RecipeName;
            }
        }

        protected override int GetMenuLayout()
        {
            return -1;
        }

        private void InitCommands()
        {
            _changeNameCommand?.NotifyCanExecuteChanged();
            _changeSymbolCommand?.NotifyCanExecuteChanged();
            _deleteCommand?.NotifyCanExecuteChanged();
            _saveCommand?.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Left empty, so results from screens opened for result are ignored here. Recipe updates
        /// arrive through the messenger instead.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        #region UI References

        /// <summary>
        /// Each property looks up its view again on every access and throws NotFoundException,
        /// naming the id, when the layout lacks that view.
        /// </summary>
        private ImageView CoffeeIcon => FindViewById<ImageView>(Resource.Id.imageview_coffee) ?? throw new Resources.NotFoundException("imageview_coffee");
        private TextView CoffeeTitle => FindViewById<TextView>(Resource.Id.textview_coffee_title) ?? throw new Resources.NotFoundException("textview_coffee_title");
        private TextView InfoTextView => FindViewById<TextView>(Resource.Id.textview_info) ?? throw new Resources.NotFoundException("textview_info");
        private TextView TextviewCreateRecipe => FindViewById<TextView>(Resource.Id.textview_create_recipe) ?? throw new Resources.NotFoundException("textview_create_recipe");
        private TextView TextviewChangeRecipe => FindViewById<TextView>(Resource.Id.textview_change_recipe) ?? throw new Resources.NotFoundException("textview_change_recipe");
        private TextView TextviewChangeName => FindViewById<TextView>(Resource.Id.textview_change_name) ?? throw new Resources.NotFoundException("textview_change_name");
        private TextView TextviewChangeNameSubtitle => FindViewById<TextView>(Resource.Id.textview_change_name_subtitle) ?? throw new Resources.NotFoundException("textview_change_name_subtitle");
        private TextView TextviewChangeIcon => FindViewById<TextView>(Resource.Id.textview_change_icon) ?? throw new Resources.NotFoundException("textview_change_icon");
        private RelativeLayout LayoutCreateRecipe => FindViewById<RelativeLayout>(Resource.Id.layout_create_recipe) ?? throw new Resources.NotFoundException("layout_create_recipe");
        private RelativeLayout LayoutChangeRecipe => FindViewById<RelativeLayout>(Resource.Id.layout_change_recipe) ?? throw new Resources.NotFoundException("layout_change_recipe");
        private RelativeLayout LayoutChangeName => FindViewById<RelativeLayout>(Resource.Id.layout_change_name) ?? throw new Resources.NotFoundException("layout_change_name");
        private RelativeLayout LayoutChangeSymbol => FindViewById<RelativeLayout>(Resource.Id.layout_change_symbol) ?? throw new Resources.NotFoundException("layout_change_symbol");
        private Button ButtonReset => FindViewById<Button>(Resource.Id.button_reset) ?? throw new Resources.NotFoundException("button_reset");
        private Button ButtonSave => FindViewById<Button>(Resource.Id.button_save) ?? throw new Resources.NotFoundException("button_save");
        
        private void InitializeView()
        {
            // Fills all static labels from localized strings. It is called once, right after the
            // layout is set.
            InfoTextView.Text = Localization.GetString("App_Maintenance_MyCoffeNewRecipeDesc");
            TextviewCreateRecipe.Text = Localization.GetString("App_Maintenance_MyCoffeNewRecipe");
            TextviewChangeRecipe.Text = Localization.GetString("App_Nav_SetCoffeeRecipe");
            TextviewChangeName.Text = Localization.GetString("App_Maintenance_MyCoffeChangeName");
            TextviewChangeNameSubtitle.Text = Localization.GetString("App_Maintenance_MyCoffeChangeNameSubtitle");
            TextviewChangeIcon.Text = Localization.GetString("App_Maintenance_MyCoffeChangeIcon");
            ButtonReset.Text = Localization.GetString("App_Delete");
            ButtonSave.Text = Localization.GetString("App_Save");
        }

        #endregion
    }
}
