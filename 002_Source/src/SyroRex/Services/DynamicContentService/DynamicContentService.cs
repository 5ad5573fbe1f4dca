using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SyroRex.Model.DynamicContent;
using SyroRex.Model.DynamicContentCache;

namespace SyroRex.Services.DynamicContentService
{
    /// <summary>
    /// The coffee world and service content: a table (title and items) from the app's assets, an item's page from the
    /// assets or from a web address. A web page is kept in the cache, its content in a file of the cache folder, so
    /// that it shows again without the network.
    /// </summary>
    public class DynamicContentService
    {
        private readonly IAssetManager _assetManager;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IDynamicContentCacheItems _cache = new DynamicContentCacheItems();

        public DynamicContentService(IAssetManager assetManager, IHttpClientFactory httpClientFactory)
        {
            _assetManager = assetManager;
            _httpClientFactory = httpClientFactory;
        }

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

            IDynamicContentCacheItem cached = _cache.ConentItems.FirstOrDefault(c => c.ContentItemSource == item.Action);
            if (cached == null)
            {
                cached = new DynamicContentCacheCasheItem(item.Action, string.Concat(item.Action.Select(c => char.IsLetterOrDigit(c) || c == '.' ? c : '_')));
                _cache.ConentItems.Add(cached);
            }

            string cacheFile = Path.Combine(CacheFolder, cached.FileName);
            try
            {
                using HttpClient client = _httpClientFactory.CreateClient();
                cached.Content = await client.GetStringAsync(item.Action);
                Directory.CreateDirectory(CacheFolder);
                File.WriteAllText(cacheFile, cached.Content);
            }
            catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
            {
                cached.Content ??= File.Exists(cacheFile) ? File.ReadAllText(cacheFile) : null;
            }

            return cached.Content;
        }

        private string ReadAsset(string fileName)
        {
            using StreamReader reader = new StreamReader(_assetManager.Open(fileName));
            return reader.ReadToEnd();
        }
    }
}
