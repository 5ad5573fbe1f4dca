/*
 * Single dynamic content entry with an id, title, type, action and selectable flag, all readonly
 * after construction. The constructor takes type before action, unlike the field order.
 */
namespace SyroRex.Model.DynamicContent
{
    public class DynamicContentItem
    {
        public readonly int Id;
        public readonly string Title;
        public readonly string Action;
        public readonly DynamicContentType Type;
        public readonly bool Selectable;

        public DynamicContentItem(int id, string title, DynamicContentType type, string action, bool selectable)
        {
            Id = id;
            Title = title;
            Type = type;
            Action = action;
            Selectable = selectable;
        }
    }
}
