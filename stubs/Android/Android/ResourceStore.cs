// Stands in for the resources and manifest that Android's build packs into an app: here they are read from
// the app's output folder (Resources/layout/*.axml, Resources/values/*.xml, Resources/drawable/*.xml,
// Properties/AndroidManifest.xml),
// and resource ids are matched to names through the app's Resource class, found by its ResourceDesignerAttribute.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.StandIn
{
    internal static class ResourceStore
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private static readonly Dictionary<string, Dictionary<int, string>> Names = new Dictionary<string, Dictionary<int, string>>();
        private static Dictionary<string, Dictionary<string, string>> values;
        private static AppManifest manifest;

        internal static AppManifest Manifest => manifest ??= new AppManifest(Path.Combine(AndroidHost.ResourceFolder, "Properties", "AndroidManifest.xml"));

        internal static void Reset()
        {
            lock (Names) Names.Clear();
            values = null;
            manifest = null;
        }

        /// <summary>
        /// The app's Resource class, as Xamarin's runtime finds it.
        /// </summary>
        internal static Type ResourceClass()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var designer = assembly.GetCustomAttribute<ResourceDesignerAttribute>();
                if (designer != null && designer.IsApplication)
                {
                    return assembly.GetType(designer.FullName, true);
                }
            }

            throw new InvalidOperationException("No assembly carries [assembly: ResourceDesigner(..., IsApplication = true)]");
        }

        /// <summary>
        /// The name of the constant with this value in Resource.KIND (Layout, Id, String, Color, Drawable).
        /// </summary>
        internal static string Name(string kind, int id)
        {
            Dictionary<int, string> names;
            lock (Names)
            {
                if (!Names.TryGetValue(kind, out names))
                {
                    names = new Dictionary<int, string>();
                    var nested = ResourceClass().GetNestedType(kind);
                    foreach (var field in nested?.GetFields(BindingFlags.Public | BindingFlags.Static) ?? new FieldInfo[0])
                    {
                        if (field.FieldType == typeof(int))
                        {
                            names.TryAdd((int)field.GetValue(null), field.Name);
                        }
                    }

                    Names[kind] = names;
                }
            }

            if (!names.TryGetValue(id, out var name))
            {
                throw new Resources.NotFoundException($"Resource ID #0x{id:x} ({kind})");
            }

            return name;
        }

        internal static int Id(string name)
        {
            var field = ResourceClass().GetNestedType("Id")?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field != null ? (int)field.GetValue(null) : 0;
        }

        internal static string LayoutPath(int id)
        {
            var name = Name("Layout", id);
            var folder = Path.Combine(AndroidHost.ResourceFolder, "Resources", "layout");
            var path = Directory.Exists(folder)
                ? Directory.GetFiles(folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase))
                : null;
            return path ?? throw new Resources.NotFoundException($"Layout {name}: no file {Path.Combine(folder, name + ".axml")}");
        }

        /// <summary>
        /// A string or colour by its resource id.
        /// </summary>
        internal static string Value(string kind, int id) => ValueByName(kind, Name(kind, id));

        /// <summary>
        /// A string or colour by name, from &lt;string name=".."&gt; / &lt;color name=".."&gt; in Resources/values/*.xml.
        /// </summary>
        internal static string ValueByName(string kind, string name)
        {
            if (values == null)
            {
                var all = new Dictionary<string, Dictionary<string, string>> { ["String"] = new Dictionary<string, string>(), ["Color"] = new Dictionary<string, string>() };
                var folder = Path.Combine(AndroidHost.ResourceFolder, "Resources", "values");
                foreach (var file in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml") : new string[0])
                {
                    foreach (var element in XDocument.Load(file).Root.Elements())
                    {
                        // Only <string> and <color> entries are kept. Other values that Android
                        // also packs, such as <dimen>, <bool> or <string-array>, are skipped.
                        var kindOf = element.Name.LocalName == "string" ? "String" : element.Name.LocalName == "color" ? "Color" : null;
                        if (kindOf != null)
                        {
                            all[kindOf][(string)element.Attribute("name")] = Unescape(element.Value);
                        }
                    }
                }

                values = all;
            }

            return values[kind].TryGetValue(name, out var value)
                ? value
                : throw new Resources.NotFoundException($"{kind} resource {name} is not in Resources/values");
        }

        /// <summary>
        /// A new drawable from Resources/drawable/NAME.xml: a &lt;color&gt;, a &lt;shape&gt; (its solid colour and
        /// stroke), a &lt;layer-list&gt; of items with their ids, or a &lt;selector&gt; of items by android:state_enabled.
        /// A name with no file there is a blank drawable.
        /// </summary>
        internal static Drawable Drawable(string name)
        {
            var path = Path.Combine(AndroidHost.ResourceFolder, "Resources", "drawable", name + ".xml");
            return File.Exists(path) ? Drawable(XDocument.Load(path).Root) : new Drawable();
        }

        /// <summary>
        /// A background or item drawable as an attribute gives it: "@drawable/x", "@color/x" or "#RRGGBB".
        /// </summary>
        internal static Drawable DrawableValue(string value) =>
            value.StartsWith("@drawable/") ? Drawable(value.Substring(10)) : new ColorDrawable { Color = ColorValue(value) };

        private static Drawable Drawable(XElement element)
        {
            string Attribute(XElement e, string attribute) => (string)e.Attribute(AndroidNs + attribute);
            Drawable Item(XElement item) => item.Elements().Any() ? Drawable(item.Elements().First()) : DrawableValue(Attribute(item, "drawable"));
            var items = element.Elements("item").ToList();
            switch (element.Name.LocalName)
            {
                case "color":
                    return new ColorDrawable { Color = ColorValue(Attribute(element, "color")) };
                case "shape":
                    var shape = new GradientDrawable();
                    var solid = Attribute(element.Element("solid") ?? element, "color");
                    var stroke = element.Element("stroke");
                    if (solid != null)
                    {
                        shape.SetColor(ColorValue(solid));
                    }

                    if (stroke != null)
                    {
                        // The stroke always has width 1 here because the <stroke> element's
                        // android:width is not read. Android draws the stroke at that width.
                        shape.SetStroke(1, ColorValue(Attribute(stroke, "color")));
                    }

                    return shape;
                case "layer-list":
                    return new LayerDrawable(items.Select(Item).ToArray(),
                        items.Select(x => Attribute(x, "id") is string id ? Id(id.Substring(id.IndexOf('/') + 1)) : 0).ToArray());
                case "selector":
                    return new StateListDrawable(items.Select(Item).ToArray(),
                        items.Select(x => Attribute(x, "state_enabled") is string enabled ? enabled == "true" : (bool?)null).ToArray());
                default:
                    throw new Resources.NotFoundException($"Drawable <{element.Name.LocalName}> is not one this device reads");
            }
        }

        private static Color ColorValue(string value) => Color.ParseColor(value.StartsWith("@color/") ? ValueByName("Color", value.Substring(7)) : value);

        /// <summary>
        /// Android's string escapes: surrounding quotes, \n, \t, \', \", \\ and \uXXXX.
        /// </summary>
        internal static string Unescape(string text)
        {
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }

            var result = new StringBuilder();
            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != '\\' || i + 1 == text.Length)
                {
                    result.Append(text[i]);
                    continue;
                }

                var next = text[++i];
                if (next == 'u' && i + 4 < text.Length)
                {
                    result.Append((char)Convert.ToInt32(text.Substring(i + 1, 4), 16));
                    i += 4;
                }
                else
                {
                    result.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                }
            }

            return result.ToString();
        }
    }

    internal sealed class AppManifest
    {
        public AppManifest(string path)
        {
            // Only the package, android:versionName, the uses-permission names and the
            // application's meta-data are read. Every other manifest element is ignored.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The app's AndroidManifest.xml is not in its output folder", path);
            }

            var root = XDocument.Load(path).Root;
            Package = (string)root.Attribute("package");
            VersionName = (string)root.Attribute(ResourceStore.AndroidNs + "versionName");
            Permissions = root.Elements("uses-permission").Select(e => (string)e.Attribute(ResourceStore.AndroidNs + "name")).ToHashSet();
            MetaData = (root.Element("application")?.Elements("meta-data") ?? Enumerable.Empty<XElement>())
                .ToDictionary(e => (string)e.Attribute(ResourceStore.AndroidNs + "name"), e => (string)e.Attribute(ResourceStore.AndroidNs + "value"));
        }

        public string Package { get; }

        public string VersionName { get; }

        public HashSet<string> Permissions { get; }

        public Dictionary<string, string> MetaData { get; }
    }
}
