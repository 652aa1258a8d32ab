// Stand-in for the device's resource lookup (aapt's table): ids from the app's Resource class by name, values and files from its Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.StandIn
{
    /// <summary>
    /// Maps the app's resource ids to their type and name (through the nested classes of its Resource class,
    /// found by name when none is set) and reads values/*.xml for values and styles.
    /// </summary>
    public static class ResourceTable
    {
        static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Id", "id" }, { "Layout", "layout" }, { "Menu", "menu" }, { "Drawable", "drawable" }, { "Mipmap", "mipmap" },
            { "Color", "color" }, { "Dimension", "dimen" }, { "Animation", "anim" }, { "Attribute", "attr" },
            { "Boolean", "bool" }, { "Integer", "integer" }, { "Style", "style" }, { "String", "string" }, { "Raw", "raw" },
        };

        static readonly object gate = new object();
        static Dictionary<int, Tuple<string, string>> names;
        static Dictionary<string, int> ids;
        static Dictionary<string, string> values;
        static Dictionary<string, XElement> styles;

        /// <summary>
        /// The app's Resource class; when unset it is the first loaded type named Resource with a nested Layout class.
        /// </summary>
        public static Type ResourceClass { get; set; }

        static void Load()
        {
            lock (gate)
            {
                if (names != null)
                {
                    return;
                }
                var foundNames = new Dictionary<int, Tuple<string, string>>();
                var foundIds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                var resourceClass = ResourceClass ?? AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a != typeof(ResourceTable).Assembly && !a.IsDynamic)
                    .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                    .FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null);
                var classes = new List<Type> { typeof(Android.Resource) };
                if (resourceClass != null)
                {
                    classes.Add(resourceClass);
                }
                foreach (var type in classes)
                {
                    foreach (var nested in type.GetNestedTypes())
                    {
                        string kind;
                        if (!typeNames.TryGetValue(nested.Name, out kind))
                        {
                            continue;
                        }
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (field.FieldType == typeof(int))
                            {
                                int id = (int)field.GetValue(null);
                                foundNames[id] = Tuple.Create(kind, field.Name);
                                if (type != typeof(Android.Resource))
                                {
                                    foundIds[kind + "/" + field.Name] = id;
                                }
                            }
                        }
                    }
                }
                values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                styles = new Dictionary<string, XElement>(StringComparer.OrdinalIgnoreCase);
                var folder = Path.Combine(Device.ResourcesFolder, "values");
                if (Directory.Exists(folder))
                {
                    foreach (var file in Directory.GetFiles(folder, "*.xml"))
                    {
                        foreach (var element in XDocument.Load(file).Root.Elements())
                        {
                            var name = (string)element.Attribute("name");
                            if (name == null)
                            {
                                continue;
                            }
                            var kind = element.Name.LocalName == "item" ? (string)element.Attribute("type") : element.Name.LocalName;
                            if (kind == "style")
                            {
                                styles[name.Replace('.', '_')] = element;
                            }
                            else if (kind != null)
                            {
                                values[kind + "/" + name] = element.Value.Trim();
                            }
                        }
                    }
                }
                ids = foundIds;
                names = foundNames;
            }
        }

        /// <summary>
        /// The type (aapt's: layout, id, bool ...) and name of an id; null for an unknown id.
        /// </summary>
        public static Tuple<string, string> Name(int id)
        {
            Load();
            Tuple<string, string> name;
            return names.TryGetValue(id, out name) ? name : null;
        }

        public static string NameOf(int id)
        {
            var name = Name(id);
            return name == null ? null : name.Item2;
        }

        /// <summary>
        /// The id of a resource by type and name (as written in the XML: "@+id/name"); 0 if the app has none.
        /// </summary>
        public static int Id(string kind, string name)
        {
            Load();
            int id;
            if (typeNames.ContainsKey(kind))
            {
                kind = typeNames[kind];
            }
            // Names that differ only in case (GridView, gridView) are different ids: the exact one first.
            id = names.FirstOrDefault(n => n.Key >> 24 == 0x7f && n.Value.Item1 == kind && n.Value.Item2 == name.Replace('.', '_')).Key;
            return id != 0 ? id : ids.TryGetValue(kind + "/" + name.Replace('.', '_'), out id) ? id : 0;
        }

        /// <summary>
        /// Resolves "@type/name" (or "@+id/name") to its id; 0 for anything else.
        /// </summary>
        public static int Reference(string text)
        {
            if (string.IsNullOrEmpty(text) || text[0] != '@')
            {
                return 0;
            }
            var parts = text.TrimStart('@', '+').Split('/');
            if (parts.Length != 2)
            {
                return 0;
            }
            var kind = parts[0];
            if (kind.StartsWith("android:", StringComparison.Ordinal))
            {
                return 0;
            }
            return Id(kind, parts[1]);
        }

        /// <summary>
        /// The text of a value resource, references followed.
        /// </summary>
        public static string Value(int id)
        {
            var name = Name(id);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            }
            string value;
            if (id == Android.Resource.String.Ok || id == Android.Resource.String.Cancel)
            {
                return name.Item2 == "Ok" ? "OK" : name.Item2;
            }
            if (!values.TryGetValue(name.Item1 + "/" + name.Item2, out value))
            {
                throw new Android.Content.Res.Resources.NotFoundException(name.Item1 + "/" + name.Item2);
            }
            return Resolve(value);
        }

        /// <summary>
        /// A literal text, or the value a "@type/name" reference names.
        /// </summary>
        public static string Resolve(string text)
        {
            Load();
            for (int depth = 0; depth < 10 && text != null && text.StartsWith("@", StringComparison.Ordinal) && !text.StartsWith("@+", StringComparison.Ordinal); depth++)
            {
                string value;
                if (!values.TryGetValue(text.Substring(1), out value))
                {
                    break;
                }
                text = value;
            }
            return text;
        }

        public static float Dimension(string text, Android.Util.DisplayMetrics metrics)
        {
            text = Resolve(text).Trim();
            var unit = new string(text.SkipWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            var number = float.Parse(text.Substring(0, text.Length - unit.Length), System.Globalization.CultureInfo.InvariantCulture);
            switch (unit)
            {
                case "dp":
                case "dip":
                    return number * metrics.Density;
                case "sp":
                    return number * metrics.ScaledDensity;
                default:
                    return number;
            }
        }

        /// <summary>
        /// The value of the item a style (or the styles it inherits from) gives the attribute; null if none.
        /// </summary>
        public static string StyleItem(int styleId, int attributeId)
        {
            var attribute = NameOf(attributeId);
            var style = NameOf(styleId);
            if (attribute == null || style == null)
            {
                return null;
            }
            Load();
            for (int depth = 0; depth < 20 && style != null; depth++)
            {
                XElement element;
                if (!styles.TryGetValue(style, out element))
                {
                    return null;
                }
                foreach (var item in element.Elements("item"))
                {
                    var name = ((string)item.Attribute("name") ?? string.Empty).Replace("android:", string.Empty);
                    if (string.Equals(name, attribute, StringComparison.OrdinalIgnoreCase))
                    {
                        return Resolve(item.Value.Trim());
                    }
                }
                var parent = (string)element.Attribute("parent");
                if (parent == null && style.Contains('_'))
                {
                    parent = style.Substring(0, style.LastIndexOf('_'));
                }
                style = parent == null ? null : parent.Replace("@style/", string.Empty).Replace('.', '_');
            }
            return null;
        }

        /// <summary>
        /// The file of a layout, menu, drawable or raw resource (file names may be lowercased).
        /// </summary>
        public static string FilePath(int id)
        {
            var name = Name(id);
            if (name == null)
            {
                throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            }
            var folder = Path.Combine(Device.ResourcesFolder, name.Item1);
            if (Directory.Exists(folder))
            {
                foreach (var file in Directory.GetFiles(folder))
                {
                    if (string.Equals(Path.GetFileNameWithoutExtension(file), name.Item2, StringComparison.OrdinalIgnoreCase))
                    {
                        return file;
                    }
                }
            }
            throw new Android.Content.Res.Resources.NotFoundException(name.Item1 + "/" + name.Item2);
        }
    }
}
