/*
 * Keeps the language choice and the cup warning flag in one in-memory StoredSettings object. The
 * constructor loads that object once from JSON. Each setter that changes a value writes the whole
 * object back to disk. Only a language change raises LanguageChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SyroRex.Util;

namespace SyroRex.Services.AppSettings
{
    /// <summary>
    /// The app's settings, kept across starts in a small JSON file in the app's data folder.
    /// </summary>
    public class AppSettingsService : IAppSettingsService
    {
        /// <summary>
        /// Resolves to a SyroRex folder under the user's roaming application data, so every
        /// instance reads and writes the same file.
        /// </summary>
        private readonly string _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyroRex", "appsettings.json");
        private readonly StoredSettings _settings;

        public AppSettingsService()
        {
            // A missing file, or a file that holds JSON null, gives the defaults. Malformed JSON
            // makes Newtonsoft throw, so the constructor fails.
            _settings = File.Exists(_filePath)
                ? JsonConvert.DeserializeObject<StoredSettings>(File.ReadAllText(_filePath)) ?? new StoredSettings()
                : new StoredSettings();
        }

        public event EventHandler LanguageChanged;

        public AppLanguage AppLanguage
        {
            get => _settings.AppLanguage;
            set
            {
                // Setting the same language again writes nothing and raises no event.
                if (value == _settings.AppLanguage)
                {
                    return;
                }

                _settings.AppLanguage = value;
                // Saving before raising the event means handlers already find the new language on
                // disk.
                Save();
                // The args are declared as EventArgs, so handlers must cast to
                // LanguageChangedEventArgs to read the language.
                LanguageChanged?.Invoke(this, new LanguageChangedEventArgs(value));
            }
        }

        public IEnumerable<AppLanguage> AvailableLanguages => Enum.GetValues<AppLanguage>();

        public bool ShowCoffeeCupWarning
        {
            get => _settings.ShowCoffeeCupWarning;
            set
            {
                // Unlike AppLanguage, this setter saves even when the value is unchanged and
                // raises no event.
                _settings.ShowCoffeeCupWarning = value;
                Save();
            }
        }

        private void Save()
        {
            // Creates the SyroRex folder on the first save; it does nothing if the folder already
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            File.WriteAllText(_filePath, JsonConvert.SerializeObject(_settings, Formatting.Indented));
        }

        /// <summary>
        /// Newtonsoft sets only the properties found in the JSON, so a missing key keeps its
        /// default: German, and the warning on.
        /// </summary>
        private class StoredSettings
        {
            public AppLanguage AppLanguage { get; set; } = AppLanguage.German;

            public bool ShowCoffeeCupWarning { get; set; } = true;
        }
    }
}
