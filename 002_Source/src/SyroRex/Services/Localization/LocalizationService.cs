using SyroRex.Adapters.Communication;
using SyroRex.Model;
using SyroRex.Services.AppSettings;
using SyroRex.Services.DynamicContentService;
using SyroRex.Util;
using I18NPortable;
using System;
using System.Reflection;

namespace SyroRex.Services.Localization
{
    /// <summary>
    /// Provides access to the app-wide localized texts
    /// </summary>
    public class LocalizationService : ILocalizationService
    {
        private readonly IAppSettingsService _appSettingsService;
        private readonly ICoffeeMachineConnector _coffeeMachineConnector;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appSettingsService">Injected app settings service</param>
        /// <param name="coffeeMachineConnector">Injected coffee machine connector</param>
        public LocalizationService(IAppSettingsService appSettingsService, ICoffeeMachineConnector coffeeMachineConnector)
        {
            _appSettingsService = appSettingsService;
            _coffeeMachineConnector = coffeeMachineConnector;
            _appSettingsService.LanguageChanged += HandleAppLanguageChanged;
            // Init Resources
            I18N.Current.Init(GetType().GetTypeInfo().Assembly);
            // set fallback language to german if none of the other languages matches
            I18N.Current.SetFallbackLocale("de").Init(GetType().GetTypeInfo().Assembly);
            // set current language
            I18N.Current.Locale = _appSettingsService.AppLanguage.ToLanguageCode();
        }

        private async void HandleAppLanguageChanged(object sender, EventArgs e)
        {
            if (e is not LanguageChangedEventArgs args)
            {
                return;
            }
            // set new language
            I18N.Current.Locale = args.NewLanguage.ToLanguageCode();
            // reload recipes
            if (_coffeeMachineConnector == null)
            {
                return;
            }
            foreach (var coffeMaschine in _coffeeMachineConnector.AllCoffeeMachines)
            {
                var coffeeMachineSettings = await SettingFactory.GetAvailableSettingsForCoffeeMachine(coffeMaschine.SerialNumber.ToCoffeeMachineModel());
                coffeMaschine.CoffeeMachineSettings = coffeeMachineSettings;
                coffeMaschine.ReloadRecipes();
            }

        }

        /// <summary>
        /// Get a localized string by key.
        /// </summary>
        /// <param name="localizationKey">translation key</param>
        /// <returns></returns>
        public string GetString(LocalizationKey localizationKey)
        {
            switch (localizationKey)
            {
                case LocalizationKey.App_Loading:
                    return I18N.Current.Translate("App_Loading");
                case LocalizationKey.App_Home_Headline:
                    return I18N.Current.Translate("App_Home_Headline");
                case LocalizationKey.App_Home_MeineTordalio:
                    return I18N.Current.Translate("App_Home_MeineTordalio");
                case LocalizationKey.App_Home_KaffeeBeziehen:
                    return I18N.Current.Translate("App_Home_KaffeeBeziehen");
                case LocalizationKey.App_Home_Kaffeewelt:
                    return I18N.Current.Translate("App_Home_Kaffeewelt");
                case LocalizationKey.App_Home_AromaPreSelect:
                    return I18N.Current.Translate("App_Home_AromaPreSelect");
                case LocalizationKey.App_Home_Service:
                    return I18N.Current.Translate("App_Home_Service");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Get a localized string by a string key.
        /// </summary>
        /// <param name="localizationKey">translation key</param>
        /// <returns></returns>
        public string GetString(string localizationKey)
        {
            return I18N.Current.Translate(localizationKey);
        }

        /// <summary>
        /// Check if there is a localized error message for the given error code.
        /// </summary>
        /// <param name="error">Error code of the Backend</param>
        /// <returns></returns>
        public bool IsCoffeemachineErrorMessageAvailable(int error)
        {
            return error <= 6;
        }
    }
}
