// Stand-in for Mono.Android's Android.Content.Res (Resources with colours, AssetManager). ResourceTable is the stand-in's own
// reader of the running app's resources: the names of ids by reflection on the app's generated Resource class,
// and the XML of layouts, menus and values, the manifest and the assets, embedded in the app assembly (Resources/...,
// AndroidManifest.xml, Assets/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException()
            {
            }

            public NotFoundException(string name) : base(name)
            {
            }
        }

        public class Theme : Java.Lang.Object
        {
        }

        public Color GetColor(int id, Theme theme) =>
            Color.ParseColor(ResourceTable.Value("color", ResourceTable.NameOf(id)) ?? throw new NotFoundException("Resource ID #0x" + id.ToString("x")));
    }

    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName) =>
            ResourceTable.App.GetManifestResourceStream("Assets/" + fileName.TrimStart('/'))
            ?? throw new FileNotFoundException(fileName);
    }

    public static class ResourceTable
    {
        static Assembly _app;
        static readonly Dictionary<string, int> Ids = new Dictionary<string, int>();
        static readonly Dictionary<int, string> Names = new Dictionary<int, string>();
        static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        static int _nextId = 0x7f500000;

        /// <summary>The running app's assembly: that of the Application subclass, else the one that holds a Resource class.</summary>
        public static Assembly App
        {
            get
            {
                if (_app == null)
                {
                    Load(Application.Context?.GetType().Assembly ?? AppDomain.CurrentDomain.GetAssemblies()
                        .FirstOrDefault(a => a != typeof(ResourceTable).Assembly && !a.IsDynamic
                            && a.GetTypes().Any(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)));
                }
                return _app ?? throw new InvalidOperationException("no app assembly with a Resource class is loaded");
            }
        }

        static void Load(Assembly app)
        {
            if (app == null)
            {
                return;
            }
            _app = app;
            foreach (var nested in app.GetTypes().Where(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)
                .SelectMany(t => t.GetNestedTypes()).Where(t => t.Name != "Styleable"))
            {
                var kind = nested.Name.ToLowerInvariant();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var value = (int)field.GetValue(null);
                    Ids[kind + "/" + field.Name] = value;
                    Names.TryAdd(value, field.Name);
                }
            }
            foreach (var name in app.GetManifestResourceNames().Where(n => n.StartsWith("Resources/values/") && n.EndsWith(".xml")))
            {
                foreach (var element in LoadXml(name).Root.Elements())
                {
                    Values[element.Name.LocalName + "/" + (string)element.Attribute("name")] = element.Value.Trim();
                }
            }
        }

        /// <summary>The name of a resource id (its field name in the Resource class), or null.</summary>
        public static string NameOf(int id)
        {
            _ = App;
            return Names.TryGetValue(id, out var name) ? name : null;
        }

        /// <summary>The id of a resource by kind and name ("id", "layout", ...); an id the app does not know gets a new one.</summary>
        public static int IdOf(string kind, string name)
        {
            _ = App;
            if (!Ids.TryGetValue(kind + "/" + name, out var id))
            {
                if (kind != "id")
                {
                    throw new Resources.NotFoundException(kind + "/" + name);
                }
                Ids[kind + "/" + name] = id = _nextId++;
                Names[id] = name;
            }
            return id;
        }

        /// <summary>The id that a reference like "@+id/x", "@id/x" or "@drawable/x" names; 0 for none.</summary>
        public static int IdOfReference(string reference)
        {
            if (string.IsNullOrEmpty(reference) || !reference.StartsWith("@") || reference.StartsWith("@android:"))
            {
                return 0;
            }
            var parts = reference.TrimStart('@', '+').Split('/');
            return parts.Length == 2 ? IdOf(parts[0], parts[1]) : 0;
        }

        public static string Value(string kind, string name)
        {
            _ = App;
            return name != null && Values.TryGetValue(kind + "/" + name, out var value) ? Resolve(value) : null;
        }

        /// <summary>A literal as it is; "@string/x" or "@color/x" as the value it names.</summary>
        public static string Resolve(string text)
        {
            if (text == null || !text.StartsWith("@") || text.StartsWith("@+") || !text.Contains('/'))
            {
                return text;
            }
            var parts = text.Substring(1).Split('/');
            return Value(parts[0], parts[1]) ?? text;
        }

        /// <summary>The application's label: the android:label of the manifest's application element.</summary>
        public static string ApplicationLabel => Resolve(LoadXml("AndroidManifest.xml").Root.Element("application")?.Android("label"));

        /// <summary>The XML of a layout or menu by its id.</summary>
        public static XDocument LoadXml(string folder, int id) =>
            LoadXml("Resources/" + folder + "/" + (NameOf(id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"))) + ".xml");

        public static XDocument LoadXml(string logicalName)
        {
            using var stream = App.GetManifestResourceStream(logicalName) ?? throw new Resources.NotFoundException(logicalName);
            return XDocument.Load(stream);
        }

        internal static string Android(this XElement element, string name) =>
            (string)element.Attribute(XName.Get(name, "http://schemas.android.com/apk/res/android"));
    }
}
