/*
 * Event data that carries the chosen AppLanguage, set by the constructor and read-only afterwards.
 */
using System;
using SyroRex.Services.AppSettings;

namespace SyroRex.Util
{
    public class LanguageChangedEventArgs : EventArgs
    {
        public AppLanguage NewLanguage { get; }

        public LanguageChangedEventArgs(AppLanguage lang)
        {
            NewLanguage = lang;
        }
    }
}
