/*
 * Builds the Android app's service registrations on top of the shared base. It registers
 * BleCoffeeMachineConnector and an Android HTTP client factory as singletons, and version and
 * asset services as transient. It also adds a navigation service preloaded with a key-to-activity
 * table. That table is built eagerly inside RegisterServices, so it is complete before anything
 * resolves INavigationService.
 */
using SyroRex.Adapters.Communication;
using SyroRex.Droid.Activities.DynamicContent;
using SyroRex.Droid.CoffeeMachineConnector;
using SyroRex.Droid.Util;
using SyroRex.Services;
using SyroRex.Services.DynamicContentService;
using SyroRex.Services.NavigationService;
using Microsoft.Extensions.DependencyInjection;

namespace SyroRex.Droid
{
    public class IocManager : FormsIocManagerBase
    {
        /// <summary>
        /// Gets a value indicating whether Forms View has been initialized and the Forms specific events availible from
        /// IOCManager property can be invoked.
        /// </summary>
        /// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
        public static bool IsInitialized = false;

        /// <summary>
        /// Created on the first read of Current and reused afterwards.
        /// </summary>
        private static IocManager _instance;

        /// <summary>
        /// Gets the current <see cref="T:SyroRex.Droid.IocManager"/> registered
        /// </summary>
        /// <value>The iOC manager.</value>
        public static new IocManager Current => _instance ?? (_instance = new IocManager());

        public override void RegisterServices(bool useDefaultNavigationService)
        {
            // Base registrations go in first. When a single service is resolved,
            // Microsoft.Extensions.DependencyInjection returns the last registration for that
            // type, so the entries below win over any same-type entries from the base.
            base.RegisterServices(useDefaultNavigationService);

            // Singletons give one shared connector and one HTTP factory for the container's
            // lifetime; the transient services are created anew on each resolve.
            ServiceDescriptors.AddSingleton<ICoffeeMachineConnector, BleCoffeeMachineConnector>();
            ServiceDescriptors.AddSingleton<IHttpClientFactory, AndroidHttpClientFactory>();
            ServiceDescriptors.AddTransient<IVersionService, VersionService>();
            ServiceDescriptors.AddTransient<IAssetManager, AndroidAssetManager>();

            AndroidNavigationService androidNavigation = new AndroidNavigationService();
            // Each Configure pairs a NavigationViews key with an activity type; for example,
            // NavigationViews.Statistics maps to CoffeeMachineStatisticsActivity. A new screen
            // needs both a key and a line here.
            androidNavigation.Configure(NavigationViews.Home, typeof(MainActivity));
            androidNavigation.Configure(NavigationViews.DynamicContentTable, typeof(DynamicContentTableActivity));
            androidNavigation.Configure(NavigationViews.DynamicContentPresenter, typeof(DynamicContentPresenterActivity));
            androidNavigation.Configure(NavigationViews.CoffeeMachineSelector, typeof(CoffeeMachineSelectorActivity));
            androidNavigation.Configure(NavigationViews.CustomizeCoffee, typeof(CustomizeCoffeeActivity));
            androidNavigation.Configure(NavigationViews.MakeCoffees, typeof(MakeCoffeesActivity));
            androidNavigation.Configure(NavigationViews.CreateRecipeCoffees, typeof(CreateRecipeActivity));
            androidNavigation.Configure(NavigationViews.MyCoffees, typeof(MyCoffeesActivity));
            androidNavigation.Configure(NavigationViews.CreateCoffee, typeof(CreateCoffeeActivity));
            androidNavigation.Configure(NavigationViews.DefaultCoffees, typeof(DefaultCoffeesActivity));
            androidNavigation.Configure(NavigationViews.CoffeeSymbols, typeof(CoffeeSymbolActivity));
            androidNavigation.Configure(NavigationViews.AllCoffeeIcons, typeof(AllCoffeeIconsActivity));
            androidNavigation.Configure(NavigationViews.Statistics, typeof(CoffeeMachineStatisticsActivity));
            androidNavigation.Configure(NavigationViews.CoffeeMachineSettings, typeof(CoffeeMachineSettingsActivity));
            androidNavigation.Configure(NavigationViews.Settings, typeof(SettingsActivity));
            androidNavigation.Configure(NavigationViews.MakeMyCoffees, typeof(MakeMyCoffeesActivity));
            androidNavigation.Configure(NavigationViews.AromaPreSelect, typeof(AromaPreSelectActivity));
            // Although registered as scoped, the factory hands back the single preconfigured
            // instance, so every scope shares the same navigation object and its table.
            ServiceDescriptors.AddScoped<INavigationService, AndroidNavigationService>(_ => androidNavigation);
        }
    }
}
