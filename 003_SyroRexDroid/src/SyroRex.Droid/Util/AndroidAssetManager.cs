using System.IO;
using Android.App;
using SyroRex.Services.DynamicContentService;

namespace SyroRex.Droid.Util
{
    /// <summary>
    /// The app's assets (the files under Assets).
    /// </summary>
    public class AndroidAssetManager : IAssetManager
    {
        public Stream Open(string fileName)
        {
            return Application.Context.Assets.Open(fileName);
        }
    }
}
