using System.IO;

namespace SyroRex.Services.DynamicContentService
{
    /// <summary>The app's bundled assets; the platform implements it.</summary>
    public interface IAssetManager
    {
        Stream Open(string fileName);
    }
}
