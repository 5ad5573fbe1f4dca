/*
 * Container for cached content entries. The list is created empty and the property is get-only, so
 * callers add to it rather than replace it. Each entry fixes its source and file name at
 * construction, while Content can be filled in later.
 */
using System.Collections.Generic;

namespace SyroRex.Model.DynamicContentCache
{
    public class DynamicContentCacheItems : IDynamicContentCacheItems
    {
        public DynamicContentCacheItems()
        {
            ConentItems = new List<IDynamicContentCacheItem>();
        }

        public List<IDynamicContentCacheItem> ConentItems { get; }
    }

    class DynamicContentCacheCasheItem : IDynamicContentCacheItem
    {
        public DynamicContentCacheCasheItem(string contentItemSource, string fileName)
        {
            ContentItemSource = contentItemSource;
            FileName = fileName;
        }

        public string ContentItemSource { get; }
        public string FileName { get; }
        public string Content { get; set; }
    }
}
