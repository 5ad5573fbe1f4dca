/*
 * Contract for the app language, the list of languages to choose from and the coffee cup warning
 * flag, plus a change event for the language.
 */
using System;
using System.Collections.Generic;

namespace SyroRex.Services.AppSettings
{
    public interface IAppSettingsService
    {
        /// <summary>Raised with <see cref="SyroRex.Util.LanguageChangedEventArgs"/> when <see cref="AppLanguage"/> changes.</summary>
        event EventHandler LanguageChanged;

        AppLanguage AppLanguage { get; set; }

        IEnumerable<AppLanguage> AvailableLanguages { get; }

        bool ShowCoffeeCupWarning { get; set; }
    }
}
