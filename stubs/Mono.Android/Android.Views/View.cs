// Stand-in for Mono.Android's Android.Views: View, ViewGroup, LayoutInflater (inflates the app's own layout XML),
// and the options menu (IMenu, IMenuItem, MenuInflater from the app's menu XML). Plain objects, nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8,
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        EventHandler _click;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public Context Context { get; }

        public int Id { get; set; } = NoId;

        public ViewStates Visibility { get; set; }

        public virtual bool Enabled { get; set; } = true;

        public object Tag { get; set; }

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public ViewGroup Parent { get; internal set; }

        public event EventHandler Click
        {
            add => _click += value;
            remove => _click -= value;
        }

        /// <summary>Whether a tap on the view does something (a click handler, or a view that acts on its own).</summary>
        public virtual bool HandlesClick => _click != null;

        public virtual bool PerformClick()
        {
            // Unlike Android, whose performClick calls the click listener even on a disabled view,
            // this stub returns false without calling it when the view is disabled.
            if (!Enabled || _click == null)
            {
                return false;
            }
            _click(this, EventArgs.Empty);
            return true;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>
        /// A view whose Id is still NoId matches a lookup for NoId here, unlike Android, where
        /// findViewById(NO_ID) returns null.
        /// </summary>
        public View FindViewById(int id) => Id == id ? this : Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        public virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        /// <summary>Takes the attributes of the view's element in a layout file.</summary>
        protected internal virtual void ApplyAttributes(XElement element)
        {
            var id = ResourceTable.IdOfReference(element.Android("id"));
            if (id != 0)
            {
                Id = id;
            }
            Visibility = element.Android("visibility") switch
            {
                "invisible" => ViewStates.Invisible,
                "gone" => ViewStates.Gone,
                _ => ViewStates.Visible,
            };
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override IEnumerable<View> Children => _children.ToList();

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public void AddView(View child)
        {
            // Android throws when the child already has a parent, but this stub moves the child
            // out of its old parent instead.
            child.Parent?.RemoveView(child);
            child.Parent = this;
            _children.Add(child);
        }

        public void RemoveView(View child)
        {
            if (_children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
            {
                RemoveView(child);
            }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        const string AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(ResourceTable.LoadXml("layout", resource).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        View Create(XElement element)
        {
            View view;
            if (element.Name.LocalName == "include")
            {
                view = Create(ResourceTable.LoadXml("layout", ResourceTable.IdOfReference((string)element.Attribute("layout"))).Root);
                if (element.Attribute(XName.Get("id", AndroidNs)) != null)
                {
                    view.Id = ResourceTable.IdOfReference(element.Android("id"));
                }
                if (element.Attribute(XName.Get("visibility", AndroidNs)) != null)
                {
                    view.Visibility = element.Android("visibility") == "gone" ? ViewStates.Gone : element.Android("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
                }
                return view;
            }
            var type = TypeOf(element.Name.LocalName == "view" ? (string)element.Attribute("class") : element.Name.LocalName, element.HasElements);
            view = (View)(type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) }) != null
                ? Activator.CreateInstance(type, Context, new Attributes(element))
                : Activator.CreateInstance(type, Context));
            view.ApplyAttributes(element);
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Create(child));
                }
            }
            return view;
        }

        static Type TypeOf(string name, bool hasChildren)
        {
            lock (Types)
            {
                if (!Types.TryGetValue(name, out var type))
                {
                    var simple = name.Substring(name.LastIndexOf('.') + 1);
                    var candidates = typeof(View).Assembly.GetTypes().Concat(ResourceTable.App.GetTypes())
                        .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract).ToList();
                    // Android throws an InflateException for a tag that names no known view class,
                    // but this stub falls back to FrameLayout for an element with children and to
                    // a plain View for one without.
                    type = candidates.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                        ?? (name.Contains('.') ? null : candidates.FirstOrDefault(t => t.FullName == "Android.Widget." + name || t.FullName == "Android.Views." + name))
                        ?? candidates.FirstOrDefault(t => t.Name == simple)
                        ?? (hasChildren ? typeof(Android.Widget.FrameLayout) : typeof(View));
                    Types[name] = type;
                }
                return type;
            }
        }

        sealed class Attributes : IAttributeSet
        {
            readonly XElement _element;

            public Attributes(XElement element)
            {
                _element = element;
            }

            public string GetAttributeValue(string ns, string name) => (string)_element.Attribute(XName.Get(name, ns ?? ""));
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }

        string TitleFormatted { get; }

        bool IsVisible { get; }

        IMenuItem SetTitle(string title);

        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        int Size();

        IMenuItem GetItem(int index);

        IMenuItem FindItem(int id);

        IMenuItem Add(int groupId, int itemId, int order, string title);
    }

    /// <summary>The options menu of an activity: a list of items.</summary>
    public class Menu : IMenu
    {
        readonly List<Item> _items = new List<Item>();

        public int Size() => _items.Count;

        public IMenuItem GetItem(int index) => _items[index];

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        /// <summary>
        /// groupId and order are ignored, so items stay in insertion order, unlike Android, which
        /// sorts menu items by their order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new Item { ItemId = itemId, TitleFormatted = title };
            _items.Add(item);
            return item;
        }

        sealed class Item : IMenuItem
        {
            public int ItemId { get; set; }

            public string TitleFormatted { get; set; }

            public bool IsVisible { get; set; } = true;

            public IMenuItem SetTitle(string title)
            {
                TitleFormatted = title;
                return this;
            }

            public IMenuItem SetVisible(bool visible)
            {
                IsVisible = visible;
                return this;
            }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context)
        {
        }

        /// <summary>Adds the items of the app's menu file (Resources/menu/NAME.xml), groups flattened.</summary>
        public void Inflate(int menuRes, IMenu menu)
        {
            foreach (var item in ResourceTable.LoadXml("menu", menuRes).Root.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                menu.Add(0, ResourceTable.IdOfReference(item.Android("id")), 0, ResourceTable.Resolve(item.Android("title")))
                    .SetVisible(item.Android("visible") != "false");
            }
        }
    }
}
