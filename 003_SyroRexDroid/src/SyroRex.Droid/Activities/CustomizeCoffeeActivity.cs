/*
 * Lets the user adjust a coffee recipe's items, then either brew it on the connected machine or
 * save it, depending on a view-type string passed in through navigation. OnCreate reads the recipe
 * and view type, sets up the buttons and cup selector, loads the recipe items through the recipe
 * service, and only then binds them to a RecyclerView adapter. Each adapter change goes back
 * through the recipe service before the list is refreshed. Brewing checks the machine's process
 * status, sends the command, and then polls every 250 ms on a timer thread, switching dialogs
 * until preparation ends. Saving either creates a personal recipe, sends the recipe to the
 * machine, or both, according to the view type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidHUD;
using AndroidX.RecyclerView.Widget;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using SyroRex.Adapters.Communication;
using SyroRex.Droid.Util;
using SyroRex.Model;
using SyroRex.Model.CoffeeRecipeItems;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services;
using SyroRex.Services.AppSettings;
using SyroRex.Services.CoffeeMachine;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;

namespace SyroRex.Droid
{
    [Activity(Theme = "@style/MyTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CustomizeCoffeeActivity : ActivityBase
    {
        /// <summary>
        /// Set once in OnCreate from the navigation parameter. Later methods assume it is non-null
        /// and dereference it with the null-forgiving operator.
        /// </summary>
        ICoffeeRecipe? _recipe;
        /// <summary>
        /// Chooses which buttons InitializeView shows and which branch SaveRecipe takes. Any value
        /// other than the four known strings, including null, means make-coffee mode.
        /// </summary>
        string? _viewType;
        /// <summary>
        /// Indexed by _currentMultiCupIndex (0 to 4). The index is also what GetNoOfCups maps to
        /// the value sent to the machine, so the order here must stay in step with that switch.
        /// </summary>
        readonly int[] _multiCupOptions = new int[] { Resource.Drawable.cup_1, Resource.Drawable.cup_2, Resource.Drawable.cup_3, Resource.Drawable.cup_4, Resource.Drawable.cup_5 };

        RecipeItemAdapter? _recipeItemAdapter;
        /// <summary>
        /// Milliseconds to wait after sending the brew command before reading the status again to
        /// see whether preparation started.
        /// </summary>
        const int CommandDelay = 650;
        /// <summary>
        /// Advanced only by the multi-cup click and wrapped back to 0 after the last drawable.
        /// </summary>
        int _currentMultiCupIndex;
        /// <summary>
        /// The view and buttons are set up before the await, so they appear at once. The adapter is
        /// created only after LoadRecipeWithRecipeItems completes, because InitializeBindings
        /// builds it from the loaded FilteredRecipeItems.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_customize_recipe);

            if (Intent is null)
            {
                throw new InvalidOperationException("Intent not found");
            }
            // The parameter must be an array holding the recipe at index 0 and the view-type
            // string at index 1. The casts throw if it has any other shape.
            object[] result = Navigation.GetAndRemoveParameter<object[]>(Intent);
            _recipe = (ICoffeeRecipe)result[0];
            _viewType = (string)result[1];

            InitializeToolbar(_recipe.RecipeName, showBackNav: true);
            InitializeView();

            await Ioc.Default.GetRequiredService<IRecipeService>().LoadRecipeWithRecipeItems(_recipe, false);
            // SingleOrDefault throws if more than one TwoCup item exists. The pattern matches only
            // a RecipeItemLookUp. The second selected value decides the state: for example, {x, 1}
            // gives HasTwoCups true and NoOfCups 1. A null SelectedValue gives false. ElementAt(1)
            // throws if there are fewer than two values.
            if (_recipe.RecipeItems.SingleOrDefault(x => x.ItemType == ItemType.TwoCup) is RecipeItemLookUp twoCupItem)
            {
                var value = twoCupItem.SelectedValue?.ElementAt(1);
                HasTwoCups = value == 1;
                UpdateCups(HasTwoCups);
            }
            InitializeBindings();
        }

        protected override int GetMenuLayout() => -1;

        void InitializeBindings()
        {
            if (_recipe is null)
            {
                throw new InvalidOperationException("no recipe given");
            }

            // The filtered items are materialized into a new list once, and the adapter is built
            // from that list.
            List<IRecipeItem> recipeItems = _recipe.FilteredRecipeItems.ToList();

            _recipeItemAdapter = new RecipeItemAdapter(recipeItems);
            RecyclerView.SetLayoutManager(new LinearLayoutManager(this));
            RecyclerView.SetAdapter(_recipeItemAdapter);
            // Subscribed before the first UpdateRecipeItems and removed again in OnDestroy.
            _recipeItemAdapter.ValueChanged += UpdateRecipeOnValueChanged;
            _recipeItemAdapter.UpdateRecipeItems();

            //Button Registration
            AddCommand(CommandRegister.Create(new RelayCommand(StartMakeCoffee), StartButton));
            AddCommand(CommandRegister.Create(new RelayCommand(ResetRecipeItems), ResetButton));
            AddCommand(CommandRegister.Create(new RelayCommand(SaveRecipe), SaveButton));
        }

        /// <summary>
        /// Ignores events that carry no RecipeChangedEventArgs. The service applies the change to
        /// the whole recipe, and the adapter is then refreshed so items affected by that change are
        /// redrawn.
        /// </summary>
        void UpdateRecipeOnValueChanged(object? sender, EventArgs e)
        {
            if (e is not RecipeChangedEventArgs recipeChangeEvent)
            {
                return;
            }

            Ioc.Default.GetRequiredService<IRecipeService>().RecipeItemValueChanged(_recipe!, recipeChangeEvent.RecipeItem);
            _recipeItemAdapter?.UpdateRecipeItems();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (RecyclerView?.GetAdapter() is RecipeItemAdapter adapter)
            {
                adapter.ValueChanged -= UpdateRecipeOnValueChanged;
            }
        }

        /// <summary>
        /// Runs the recipe's condition check first, then optionally asks the user to confirm cup
        /// placement (controlled by ShowCoffeeCupWarning) before MakeCoffee.
        /// </summary>
        async void StartMakeCoffee()
        {
            ICoffeeMachineService machine = Ioc.Default.GetRequiredService<ICoffeeMachineService>();

            if (_recipe is null)
            {
                throw new InvalidOperationException("_recipe is null");
            }

            // When the condition fails, the message comes from the recipe's own
            // ConditionViolationTextKey and nothing is sent to the machine.
            if (!await machine.IsRecipeConditionFulfilled(_recipe))
            {
                new AlertDialog.Builder(this)?
                    .SetTitle(Localization.GetString("App_Error"))?
                    .SetMessage(Localization.GetString(_recipe.ConditionViolationTextKey))?
                    .SetNeutralButton(Localization.GetString("App_Ok"), static (sender, eventArgs) => { })?
                    .Show();
                return;
            }

            if (Ioc.Default.GetRequiredService<IAppSettingsService>().ShowCoffeeCupWarning)
            {
                new AlertDialog.Builder(this)?
                    .SetTitle(Localization.GetString("App_MakeCoffee_TasseQuestion"))?
                    .SetMessage(Localization.GetString("App_MakeCoffee_TasseQuestionDesc"))?
                    .SetPositiveButton(Localization.GetString("App_MakeCoffee_Starten"), (b, c) =>
                    {
                        MakeCoffee();
                    })?
                    .SetNegativeButton(Localization.GetString("App_Cancel"), static (senderAlert, args) => { })?
                    .Show();
            }
            else
            {
                MakeCoffee();
            }
        }

        async void MakeCoffee()
        {
            ICoffeeMachineService machine = Ioc.Default.GetRequiredService<ICoffeeMachineService>();
            ICoffeeMachineConnector? connector = Ioc.Default.GetRequiredService<ICoffeeMachineConnector>();
            // The process codes that count as ready and preparing depend on the model family: 3
            // and 4 for BarcoBasic, 8 and 11 for all other families.
            int readyProcessState = connector.SelectedCoffeeMachineModel.ToModelFamily() == TalraroModelFamily.BarcoBasic ? 3 : 8;
            int preparingProcessState = connector.SelectedCoffeeMachineModel.ToModelFamily() == TalraroModelFamily.BarcoBasic ? 4 : 11;
            // Starts at 0, so a first message of 0 opens no dialog. For example, messages 0, 11, 0
            // show the frother dialog and then the coffee dialog.
            short currentMessageState = 0;

            // The HUD is dismissed at the end of this method once the first branch has run. The
            // polling timer started below keeps running after that.
            AndHUD.Shared.Show(this, maskType: MaskType.Clear);

            ProcessStatus ps = await machine.ReadProcessStatus();
            // There are four outcomes. A ready machine brews. A machine already preparing shows an
            // error. Message 20 offers a flush. Anything else reports that the machine is not
            // ready.
            if (ps.Process == readyProcessState)
            {
                await machine.MakeCoffee(_recipe!, GetNoOfCups());

                await Task.Delay(CommandDelay);

                ps = await machine.ReadProcessStatus();
                // If the machine has not reached the preparing state after the delay, the error
                // text key is built from the message code when a localized text exists, otherwise
                // the generic _0 key is used. For example, message 7 gives
                // App_CoffeemachineMessage_7.
                if (ps.Process != preparingProcessState)
                {
                    string msgKey = Localization.IsCoffeemachineErrorMessageAvailable(ps.Message) ? "App_CoffeemachineMessage_" + ps.Message.ToString() : "App_CoffeemachineMessage_0";
                    new AlertDialog.Builder(this)?.SetTitle(Localization.GetString("App_Error"))?
                        .SetMessage(Localization.GetString(msgKey))?
                        .SetNeutralButton(Localization.GetString("App_Ok"), (sender, eventArgs) => { Navigation.NavigateAndDelete(NavigationViews.Home, null); })?
                        .Show();
                }
                else
                {
                    // Captured by all three cancel buttons and by the timer callback, so that a
                    // cancel stops the polling on the next tick.
                    bool isCanceled = false;
                    // The preparation dialog is shown now. The two move dialogs are only created
                    // here and are shown later, when the timer sees message 11 or 0.
                    AlertDialog? dialog = new AlertDialog.Builder(this)?
                        .SetTitle(Localization.GetString("App_MakeCoffee_PreparationTitle"))?
                        .SetMessage(Localization.GetString("App_MakeCoffee_PreparationMessage"))?
                        .SetNeutralButton(Localization.GetString("App_MakeCoffee_PreparationCancel"), (sender, eventArgs) =>
                        {
                            isCanceled = true;
                            machine.CancelProcess();
                            Navigation.NavigateAndDelete(NavigationViews.Home, null);
                        })?
                        .Show();

                    AlertDialog? moveToFrotherDialog = new AlertDialog.Builder(this)?
                        .SetTitle(Localization.GetString("App_MakeCoffee_MoveTitle"))?
                        .SetMessage(Localization.GetString("App_MakeCoffee_MoveToFrotherMessage"))?
                        .SetNeutralButton(Localization.GetString("App_MakeCoffee_PreparationCancel"), (sender, eventArgs) =>
                        {
                            isCanceled = true;
                            machine.CancelProcess();
                            Navigation.NavigateAndDelete(NavigationViews.Home, null);
                        })?.Create();

                    AlertDialog? moveToCoffeeDialog = new AlertDialog.Builder(this)?
                        .SetTitle(Localization.GetString("App_MakeCoffee_MoveTitle"))?
                        .SetMessage(Localization.GetString("App_MakeCoffee_MoveToCoffeMessage"))?
                        .SetNeutralButton(Localization.GetString("App_MakeCoffee_PreparationCancel"), (sender, eventArgs) =>
                        {
                            isCanceled = true;
                            machine.CancelProcess();
                            Navigation.NavigateAndDelete(NavigationViews.Home, null);
                        })?.Create();

                    // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the
                    // dialogs are shown through RunOnUiThread.
                    var timer = new Timer(250);
                    timer.Start();
                    timer.Elapsed += async (o, args) =>
                    {
                        // A lost connection stops polling and closes every preparation dialog
                        // without navigating.
                        if (!connector.Ready)
                        {
                            timer.Stop();
                            dialog?.Dismiss();
                            moveToFrotherDialog?.Dismiss();
                            moveToCoffeeDialog?.Dismiss();
                            return;
                        }

                        // Writes to the captured ps shared with the outer method.
                        ps = await machine.ReadProcessStatus();
                        if (isCanceled)
                        {
                            timer.Stop();
                            return;
                        }
                        // Leaving the preparing state ends preparation. Navigation home happens
                        // only when the message is 0; with any other message the timer keeps
                        // running and checks again.
                        if (ps.Process != preparingProcessState && connector.Ready)
                        {
                            if (ps.Message == 0)
                            {
                                timer.Stop();
                                Navigation.NavigateAndDelete(NavigationViews.Home, null);
                                dialog?.Dismiss();
                                moveToFrotherDialog?.Dismiss();
                                moveToCoffeeDialog?.Dismiss();
                            }

                            return;
                        }

                        // Repeated polls with the same message do nothing, so each dialog opens
                        // only once per message change.
                        if (ps.Message == currentMessageState)
                        {
                            return;
                        }

                        currentMessageState = ps.Message;
                        // Only codes 11 and 0 open a dialog. Other codes are recorded in
                        // currentMessageState so that a later return to 0 or 11 still opens one.
                        switch (ps.Message)
                        {
                            case 11:
                                RunOnUiThread(() => moveToFrotherDialog.Show());
                                break;
                            case 0:
                                RunOnUiThread(() => moveToCoffeeDialog.Show());
                                break;
                        }
                    };
                }
            }
            else if (ps.Process == preparingProcessState)
            {
                new AlertDialog.Builder(this)?.SetTitle(Localization.GetString("App_Error"))?
                    .SetMessage(Localization.GetString("App_CoffeemachineMessage_CoffeePreparation"))?
                    .SetNeutralButton(Localization.GetString("App_Ok"), static (sender, eventArgs) => { })?
                    .Show();
            }
            else if (ps.Message == 20)
            {
                // Choosing the flush option only confirms the user input to the machine. Brewing
                // is not retried.
                new AlertDialog.Builder(this)?.SetTitle(Localization.GetString("App_CoffeemachineMessage_FlushMachineTitle"))?
                    .SetMessage(Localization.GetString("App_CoffeemachineMessage_FlushMachine"))?
                    .SetNeutralButton(Localization.GetString("App_CoffeemachineMessage_FlushOption"), async (sender, eventArgs) =>
                    {
                        await machine.ConfirmUserInputByHost();
                    })?
                    .SetNegativeButton(Localization.GetString("App_Cancel"), static (sender, eventArgs) => { })?
                    .Show();
            }
            else
            {
                new AlertDialog.Builder(this)?
                    .SetTitle(Localization.GetString("App_Error"))?
                    .SetMessage(Localization.GetString("App_MakeCoffee_PreparationNotReady"))?
                    .SetNeutralButton(Localization.GetString("App_Ok"), static (sender, eventArgs) => { })?
                    .Show();
            }

            AndHUD.Shared.Dismiss(this);
        }

        /// <summary>
        /// Restores default settings, puts the cup display back to one cup, reloads the items and
        /// redraws the whole list. The multi-cup index is left unchanged.
        /// </summary>
        async void ResetRecipeItems()
        {
            IRecipeService recipeService = Ioc.Default.GetRequiredService<IRecipeService>();
            recipeService.ResetToDefaultSettings(_recipe);
            UpdateCups(false);
            await recipeService.LoadRecipeWithRecipeItems(_recipe, false);
            RecyclerView.GetAdapter().NotifyDataSetChanged();
        }

        async void SaveRecipe()
        {
            // Each view type saves differently, and the cases differ in where they navigate
            // afterwards.
            switch (_viewType)
            {
                case "create_coffee":
                    {
                        // Creates a personal copy, announces it to listeners registered with the
                        // token nameof(CustomizeCoffeeActivity), and returns Result.Ok to the
                        // calling activity.
                        ICoffeeRecipe? recipe = await Ioc.Default.GetRequiredService<IRecipeService>().CreateMyCoffeeRecipe(_recipe!, true);

                        WeakReferenceMessenger.Default.Send(new CreateCoffeeRecipeMessage(recipe!), nameof(CustomizeCoffeeActivity));
                        SetResult(Result.Ok);
                        Finish();
                    }
                    break;

                case "bluetooth_rezepte":
                    await Ioc.Default.GetRequiredService<IRecipeService>().SendRecipeToCoffeeMachine(_recipe!);
                    Navigation.GoBack();
                    break;

                case "change_coffee":
                    await Ioc.Default.GetRequiredService<IRecipeService>().SendRecipeToCoffeeMachine(_recipe!);
                    Navigation.GoBack();
                    break;

                // An existing MyCoffee is only enabled. Any other recipe gets a new personal copy,
                // which is announced. In both cases _recipe itself is sent to the machine, and the
                // MyCoffees screen replaces this one.
                case "change_mycoffee":
                    if (_recipe is MyCoffee mycoffee)
                    {
                        mycoffee.Enabled = true;
                    }
                    else
                    {
                        ICoffeeRecipe? recipe = await Ioc.Default.GetRequiredService<IRecipeService>().CreateMyCoffeeRecipe(_recipe!, true);
                        WeakReferenceMessenger.Default.Send(new CreateCoffeeRecipeMessage(recipe!), nameof(CustomizeCoffeeActivity));
                    }

                    await Ioc.Default.GetRequiredService<IRecipeService>().SendRecipeToCoffeeMachine(_recipe);
                    Navigation.NavigateAndDelete(NavigationViews.MyCoffees, null);

                    break;
            }
        }

        /// <summary>
        /// Each access calls FindViewById again and throws NotFoundException, naming the id, if the
        /// layout lacks that view.
        /// </summary>
        ImageView CoffeeIcon => FindViewById<ImageView>(Resource.Id.imageview_coffee) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.imageview_coffee));
        Button StartButton => FindViewById<Button>(Resource.Id.start_button) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.start_button));
        ImageButton TwoCupImageButton => FindViewById<ImageButton>(Resource.Id.two_cup_button) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.two_cup_button));
        Button ResetButton => FindViewById<Button>(Resource.Id.button_reset) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_reset));
        Button SaveButton => FindViewById<Button>(Resource.Id.button_save) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.button_save));
        LinearLayout SaveLinearLayout => FindViewById<LinearLayout>(Resource.Id.linearlayout_save) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.linearlayout_save));
        RecyclerView RecyclerView => FindViewById<RecyclerView>(Resource.Id.recyclerView) ?? throw new Android.Content.Res.Resources.NotFoundException(nameof(Resource.Id.recyclerView));

        /// <summary>
        /// The toggle state used when the recipe supports two cups but not multiple cups.
        /// </summary>
        bool HasTwoCups { get; set; }

        #region Init for different view types

        void InitializeView()
        {
            ILocalizationService localizationService = Ioc.Default.GetRequiredService<ILocalizationService>();

            // The cup button is wired when the recipe supports either two cups or multiple cups.
            // Otherwise it is made Invisible, so it keeps its layout space.
            if (_recipe!.IsRecipeSupportsTwoCups || _recipe.IsRecipeSupportsMultipleCups)
            {
                TwoCupImageButton.Click += TwoCupImageButton_Click;
            }
            else
            {
                TwoCupImageButton.Visibility = ViewStates.Invisible;
            }

            StartButton.Text = localizationService.GetString("App_MakeCoffee_Starten");
            ResetButton.Text = localizationService.GetString("App_Recipe_FactoryReset");
            SaveButton.Text = localizationService.GetString("App_Save");

            // Initialize recipe icon
            CoffeeIcon.SetImageResource(CoffeeIconTransformer.TransformToResource(_recipe.RecipeIcon));

            // bluetooth_rezepte shows Save and Reset. The other three editing types show Save but
            // hide Reset. Any other type shows only Start.
            switch (_viewType)
            {
                case "bluetooth_rezepte": // INFO: Create coffee recipe only
                    InitForCreateRecipe();
                    break;

                case "create_coffee": // INFO: Create personal coffee
                case "change_coffee": // INFO: Change coffee
                case "change_mycoffee":
                    InitForCreateMyCoffee();
                    break;

                default: // INFO: Make coffee
                    InitForMakeCoffee();
                    break;
            }
        }

        /// <summary>
        /// For multi-cup recipes each click advances the index and wraps it. For example, index 4
        /// goes to 5, which wraps to 0, showing cup_1 and setting NoOfCups to 0. Otherwise the
        /// click toggles between one and two cups.
        /// </summary>
        void TwoCupImageButton_Click(object? sender, EventArgs e)
        {
            if (_recipe!.IsRecipeSupportsMultipleCups)
            {
                _currentMultiCupIndex++;
                _currentMultiCupIndex = _currentMultiCupIndex <= _multiCupOptions.Length - 1 ? _currentMultiCupIndex : 0;
                TwoCupImageButton.SetImageResource(_multiCupOptions[_currentMultiCupIndex]);
                _recipe.NoOfCups = GetNoOfCups();
                return;
            }

            HasTwoCups = !HasTwoCups;
            UpdateCups(HasTwoCups);
        }

        /// <summary>
        /// NoOfCups holds a coded value rather than a count here: the two-cup image pairs with 1
        /// and the one-cup image with 0. These are the same values GetNoOfCups returns for indexes
        /// 0 and 1.
        /// </summary>
        void UpdateCups(bool hasTwoCups)
        {
            if (hasTwoCups)
            {
                TwoCupImageButton.SetImageResource(Resource.Drawable.cup_2);
                _recipe!.NoOfCups = 1;
            }
            else
            {
                TwoCupImageButton.SetImageResource(Resource.Drawable.cup_1);
                _recipe!.NoOfCups = 0;
            }
        }

        void InitForMakeCoffee()
        {
            // Make-coffee mode hides the whole save area, which holds Save and Reset.
            SaveLinearLayout.Visibility = ViewStates.Gone;
            StartButton.Visibility = ViewStates.Visible;
        }

        void InitForCreateRecipe()
        {
            StartButton.Visibility = ViewStates.Invisible;
            SaveLinearLayout.Visibility = ViewStates.Visible;
        }

        void InitForCreateMyCoffee()
        {
            StartButton.Visibility = ViewStates.Invisible;
            SaveLinearLayout.Visibility = ViewStates.Visible;
            // Editing modes also hide Reset, unlike InitForCreateRecipe.
            ResetButton.Visibility = ViewStates.Invisible;
        }

        #endregion Init for different view types

        /// <summary>
        /// Maps the multi-cup index to the value sent to the machine. For example, index 2 (cup_3)
        /// gives 3 and index 4 (cup_5) gives 7. The result depends only on _currentMultiCupIndex,
        /// which the two-cup toggle never changes.
        /// </summary>
        private int GetNoOfCups()
        {
            return _currentMultiCupIndex switch
            {
                0 => 0,
                1 => 1,
                2 => 3,
                3 => 5,
                4 => 7,
                _ => 0
            };
        }

    }
}
