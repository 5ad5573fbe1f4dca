namespace SyroRex.Services.AppSettings
{
    public enum AppLanguage
    {
        German,
        English
    }

    public static class AppLanguageExtensions
    {
        /// <summary>The locale code of the language's text file (Locales/&lt;code&gt;.txt).</summary>
        public static string ToLanguageCode(this AppLanguage language)
        {
            return language == AppLanguage.English ? "en" : "de";
        }
    }
}
