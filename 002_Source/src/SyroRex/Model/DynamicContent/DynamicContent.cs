/*
 * Titled list of dynamic content items, fixed at construction through readonly fields; the list
 * passed in is stored, not copied.
 */
using System.Collections.Generic;

namespace SyroRex.Model.DynamicContent
{
    public class DynamicContent
    {
        public readonly IList<DynamicContentItem> Items;
        public readonly string Title;

        public DynamicContent(string title, IList<DynamicContentItem> items)
        {
            Title = title;
            Items = items;
        }
    }
}
