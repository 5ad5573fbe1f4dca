using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Newtonsoft.Json;
using SyroRex.Model.DynamicContent;
using SyroRex.Services.DynamicContentService;

namespace SyroRex.Droid.Services
{
    /// <summary>
    /// Reads the coffee world and service content: the tables from the assets, an item's page from the assets or from
    /// the web, a web page kept in a cache folder so that it shows again without the network.
    /// </summary>
    public class DynamicContentLoader
    {
        private static string CacheFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dynamic_content");

        public DynamicContent LoadTable(string assetFileName)
        {
            return JsonConvert.DeserializeObject<DynamicContent>(ReadAsset(assetFileName));
        }

        public async Task<string> LoadContent(DynamicContentItem item)
        {
            if (item.Type == DynamicContentType.Asset)
            {
                return ReadAsset(item.Action);
            }

            string cacheFile = Path.Combine(CacheFolder, string.Concat(item.Action.Select(c => char.IsLetterOrDigit(c) || c == '.' ? c : '_')));
            try
            {
                using HttpClient client = Ioc.Default.GetRequiredService<IHttpClientFactory>().CreateClient();
                string content = await client.GetStringAsync(item.Action);
                Directory.CreateDirectory(CacheFolder);
                File.WriteAllText(cacheFile, content);
                return content;
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                return File.Exists(cacheFile) ? File.ReadAllText(cacheFile) : null;
            }
        }

        private static string ReadAsset(string fileName)
        {
            using StreamReader reader = new StreamReader(Ioc.Default.GetRequiredService<IAssetManager>().Open(fileName));
            return reader.ReadToEnd();
        }
    }
}
