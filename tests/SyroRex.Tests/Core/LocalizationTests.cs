/*
 * Checks the app's texts. The German and English locale files, read straight from the embedded
 * resources, must hold the same keys and a non-blank text for each. The localization service must
 * report a machine error text for 0 and 6 but not for 7.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyroRex.Services.Localization;
using Xunit;

namespace SyroRex.Tests.Core
{
    public class LocalizationTests
    {
        private static Dictionary<string, string> LocaleFile(string code)
        {
            using var stream = typeof(LocalizationService).Assembly.GetManifestResourceStream($"SyroRex.Locales.{code}.txt");
            using var reader = new StreamReader(stream);
            // Only lines holding '=' count. Key and text are split at the first '=' and trimmed,
            // so a text may itself contain '='. A key repeated in one file makes ToDictionary
            // throw.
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
