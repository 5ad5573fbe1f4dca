using System.Collections.Generic;
using System.IO;
using System.Linq;
using I18NPortable;
using SyroRex.Model.CoffeeRecipes;
using SyroRex.Services.AppSettings;
using SyroRex.Services.Localization;
using SyroRex.Util;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class LocalizationTests
    {
        private static Dictionary<string, string> LocaleFile(string code)
        {
            using var stream = typeof(LocalizationService).Assembly.GetManifestResourceStream($"SyroRex.Locales.{code}.txt");
            using var reader = new StreamReader(stream);
            return reader.ReadToEnd().Split('\n').Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')).Trim(), l => l.Substring(l.IndexOf('=') + 1).Trim());
        }

        [Fact]
        public void EachLanguageHasATextForEachKey()
        {
            var german = LocaleFile("de");
            var english = LocaleFile("en");

            Assert.Equal(german.Keys.OrderBy(k => k), english.Keys.OrderBy(k => k));
            Assert.All(german.Concat(english), text => Assert.False(string.IsNullOrWhiteSpace(text.Value), text.Key));
            Assert.Contains("App_CoffeemachineMessage_6", german.Keys);
        }

        [Fact]
        public void UnknownLanguageFallsBackToGermanAndUnknownKeyShowsItself()
        {
            var localization = CoreServices.Localization;
            var locale = I18N.Current.Locale;
            try
            {
                I18N.Current.Locale = "fr";

                Assert.Equal("de", I18N.Current.Locale);
                Assert.Equal("Abbrechen", localization.GetString("App_Cancel"));
                Assert.Equal("No_Such_Key", I18N.Current["No_Such_Key"]);
                Assert.Equal("Kaffee beziehen", localization.GetString(LocalizationKey.App_Home_KaffeeBeziehen));
            }
            finally
            {
                I18N.Current.Locale = locale;
            }
        }

        [Fact]
        public void LanguageSwitchChangesTextsAndRecipeNamesAndIsKept()
        {
            _ = CoreServices.Localization;
            var file = CoreServices.TempFile("appsettings.json");
            var settings = new AppSettingsService(file);
            var localization = new LocalizationService(settings, null);
            var changes = new List<AppLanguage>();
            settings.LanguageChanged += (_, e) => changes.Add(((LanguageChangedEventArgs)e).NewLanguage);
            try
            {
                Assert.Equal("Kaffee", new Coffee().RecipeName);

                settings.AppLanguage = AppLanguage.English;
                settings.AppLanguage = AppLanguage.English;

                Assert.Equal(new[] { AppLanguage.English }, changes);
                Assert.Equal("Cancel", localization.GetString("App_Cancel"));
                Assert.Equal("Coffee", new Coffee().RecipeName);
                Assert.Equal(AppLanguage.English, new AppSettingsService(file).AppLanguage);
            }
            finally
            {
                settings.AppLanguage = AppLanguage.German;
            }
        }

        [Fact]
        public void CupWarningIsOnUntilSwitchedOffAndIsKept()
        {
            var file = CoreServices.TempFile("appsettings.json");
            var settings = new AppSettingsService(file);
            Assert.True(settings.ShowCoffeeCupWarning);
            Assert.Equal(AppLanguage.German, settings.AppLanguage);

            settings.ShowCoffeeCupWarning = false;

            Assert.False(new AppSettingsService(file).ShowCoffeeCupWarning);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(6, true)]
        [InlineData(7, false)]
        public void MachineErrorNumbersUpToSixHaveAText(int error, bool available)
        {
            Assert.Equal(available, CoreServices.Localization.IsCoffeemachineErrorMessageAvailable(error));
        }
    }
}
