// Stand-in for I18NPortable (not served by the package registry here): the members that SyroRex calls.
// Reads the locale files embedded in the host assembly (resources named "*.Locales.<code>.txt", lines "key = value").
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;

namespace I18NPortable
{
    public interface II18N : INotifyPropertyChanged
    {
        /// <summary>The current locale code, e.g. "de"; an unknown code selects the fallback locale.</summary>
        string Locale { get; set; }

        /// <summary>The text of the key in the current locale.</summary>
        string this[string key] { get; }

        /// <summary>Loads the locale files embedded in the host assembly.</summary>
        II18N Init(Assembly hostAssembly);

        II18N SetFallbackLocale(string locale);

        /// <summary>The text of the key in the current locale, else in the fallback locale, else the key itself.</summary>
        string Translate(string key, params object[] args);
    }

    public class I18N : II18N
    {
        private const string LocalesFolder = ".Locales.";

        private readonly Dictionary<string, Dictionary<string, string>> _locales = new Dictionary<string, Dictionary<string, string>>();
        private string _fallbackLocale;
        private string _locale;

        public static II18N Current { get; } = new I18N();

        public event PropertyChangedEventHandler PropertyChanged;

        public string Locale
        {
            get => _locale;
            set
            {
                var locale = value != null && _locales.ContainsKey(value) ? value : _fallbackLocale;
                if (locale == _locale)
                {
                    return;
                }

                _locale = locale;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Locale)));
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
            }
        }

        public string this[string key] => Translate(key);

        public II18N Init(Assembly hostAssembly)
        {
            foreach (var resourceName in hostAssembly.GetManifestResourceNames()
                         .Where(n => n.Contains(LocalesFolder) && n.EndsWith(".txt", StringComparison.OrdinalIgnoreCase)))
            {
                var start = resourceName.LastIndexOf(LocalesFolder, StringComparison.Ordinal) + LocalesFolder.Length;
                var code = resourceName.Substring(start, resourceName.Length - start - ".txt".Length);

                using var reader = new StreamReader(hostAssembly.GetManifestResourceStream(resourceName));
                _locales[code] = Parse(reader);
            }

            Locale = _locale ?? System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return this;
        }

        public II18N SetFallbackLocale(string locale)
        {
            _fallbackLocale = locale;
            return this;
        }

        public string Translate(string key, params object[] args)
        {
            if (key == null)
            {
                return string.Empty;
            }

            if (!TryGet(_locale, key, out var text) && !TryGet(_fallbackLocale, key, out text))
            {
                return key;
            }

            return args != null && args.Length > 0 ? string.Format(text, args) : text;
        }

        private bool TryGet(string locale, string key, out string text)
        {
            text = null;
            return locale != null && _locales.TryGetValue(locale, out var texts) && texts.TryGetValue(key, out text);
        }

        private static Dictionary<string, string> Parse(TextReader reader)
        {
            var texts = new Dictionary<string, string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                var separator = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || separator < 1)
                {
                    continue;
                }

                texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim().Replace("\\n", "\n");
            }

            return texts;
        }
    }
}
