using System;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using SyroRex.Services.AppSettings;
using SyroRex.Services.CoffeeMachine;
using SyroRex.Services.CoffeeMachineSettings;
using SyroRex.Services.CoffeeMachineStatistics;
using SyroRex.Services.ImagePickerService;
using SyroRex.Services.Localization;
using SyroRex.Services.RecipeService;
using SyroRex.Utils;
using SyroRex.ViewModel.AromaPreSelect;
using SyroRex.ViewModel.CoffeeMachineSettings;
using SyroRex.ViewModel.CoffeeMachineStatistics;
using SyroRex.ViewModel.CoffeeRecipe;

namespace SyroRex.Services
{
    /// <summary>
    /// Base of the platform's IoC manager: registers the core's services and view models; the platform adds its own
    /// (the coffee machine connector, navigation, ...) in its override of <see cref="RegisterServices"/>, then
    /// <see cref="Start"/> hands the built provider to <see cref="Ioc.Default"/>.
    /// </summary>
    public abstract class FormsIocManagerBase
    {
        protected FormsIocManagerBase()
        {
            Current = this;
        }

        /// <summary>The IoC manager created last.</summary>
        public static FormsIocManagerBase Current { get; private set; }

        public IServiceCollection ServiceDescriptors { get; } = new ServiceCollection();

        public IServiceProvider ServiceProvider { get; private set; }

        /// <param name="useDefaultNavigationService">Whether the platform registers its default navigation service.</param>
        public virtual void RegisterServices(bool useDefaultNavigationService)
        {
            ServiceDescriptors.AddSingleton<IAppSettingsService, AppSettingsService>();
            ServiceDescriptors.AddSingleton<ILocalizationService, LocalizationService>();
            ServiceDescriptors.AddSingleton<IRecipeService, RecipeService.RecipeService>();
            ServiceDescriptors.AddSingleton<ICoffeeMachineService, CoffeeMachineService>();
            ServiceDescriptors.AddSingleton<ICoffeeMachineSettingsService, CoffeeMachineSettingsService>();
            ServiceDescriptors.AddSingleton<ICoffeeMachineStatisticsService, CoffeeMachineStatisticsService>();
            ServiceDescriptors.AddSingleton<IAppMediaPicker, AppMediaPicker>();
            ServiceDescriptors.AddSingleton<IBackgroundTaskRunner, BackgroundTaskRunner>();
            ServiceDescriptors.AddSingleton<DynamicContentService.DynamicContentService>();

            ServiceDescriptors.AddTransient<AromaPreSelectViewModel>();
            ServiceDescriptors.AddTransient<CoffeeMachineSettingsViewModel>();
            ServiceDescriptors.AddTransient<ICoffeeMachineStatisticsVm, CoffeeMachineStatisticsVm>();
            ServiceDescriptors.AddTransient<CappuccinoConnaisseurViewModel>();
        }

        /// <summary>Registers the services and makes them the app's <see cref="Ioc.Default"/>.</summary>
        public void Start(bool useDefaultNavigationService = true)
        {
            RegisterServices(useDefaultNavigationService);
            ServiceProvider = ServiceDescriptors.BuildServiceProvider();
            Ioc.Default.ConfigureServices(ServiceProvider);
        }
    }
}
