using SyroRex.Services;

namespace SyroRex.Droid.Util
{
    /// <summary>
    /// The version of the app.
    /// </summary>
    public class VersionService : IVersionService
    {
        public string GetVersion()
        {
            return typeof(VersionService).Assembly.GetName().Version?.ToString(3);
        }
    }
}
