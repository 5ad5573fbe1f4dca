using System;
using System.IO;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using SyroRex.Services.Localization;

namespace SyroRex.Tests.Core
{
    /// <summary>
    /// The core's texts for the factories, which take them from <see cref="Ioc.Default"/>: the services as the app
    /// registers them.
    /// </summary>
    internal static class CoreServices
    {
        public static ILocalizationService Localization
        {
            get
            {
                AppHost.Start(openHome: false);
                return Ioc.Default.GetRequiredService<ILocalizationService>();
            }
        }

        public static string TempFile(string name)
        {
            return Path.Combine(Path.GetTempPath(), "syrorex-core-tests", Guid.NewGuid().ToString("N"), name);
        }
    }
}
