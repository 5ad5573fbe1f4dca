/*
 * Contracts for a cache that holds a list of content items, each with a source, a file name and
 * content that can be replaced.
 */
using System.Collections.Generic;

namespace SyroRex.Model.DynamicContentCache
{
    public interface IDynamicContentCacheItems
    {
        List<IDynamicContentCacheItem> ConentItems { get; }
    }

    public interface IDynamicContentCacheItem
    {
        string ContentItemSource { get; }
        string FileName { get; }
        string Content { get; set; }
    }
}
