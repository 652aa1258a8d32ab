// Stand-in for Android.Util.IAttributeSet: the XML attributes of a layout element, given to a view's constructor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.StandIn;
using Android.Views;

namespace Android.Util
{
    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeValue(string namespaceUri, string name);
        int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
    }
}

namespace Android.StandIn
{
    /// <summary>
    /// The attributes of one layout element by local name (the namespace prefix dropped).
    /// </summary>
    internal sealed class LayoutAttributes : Java.Lang.Object, Android.Util.IAttributeSet
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public LayoutAttributes(XElement element)
        {
            foreach (var attribute in element.Attributes())
            {
                if (!attribute.IsNamespaceDeclaration)
                {
                    // Attributes are kept by local name only, so two attributes with the same
                    // local name in different namespaces keep just the later one and count once.
                    values[attribute.Name.LocalName] = attribute.Value;
                }
            }
        }

        public int AttributeCount
        {
            get { return values.Count; }
        }

        public string this[string name]
        {
            get
            {
                string value;
                return values.TryGetValue(name, out value) ? value : null;
            }
        }

        /// <summary>
        /// The namespace URI is ignored in this stub, unlike Android, which looks the attribute up
        /// in the given namespace.
        /// </summary>
        public string GetAttributeValue(string namespaceUri, string name)
        {
            return this[name];
        }

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
        {
            int value;
            // References are resolved first, then only plain decimal text parses here; any other
            // text gives the default.
            return int.TryParse(ResourceTable.Resolve(this[attribute]), out value) ? value : defaultValue;
        }

        /// <summary>
        /// A text attribute with a "@string/..." reference resolved.
        /// </summary>
        public string Text(string name)
        {
            var value = this[name];
            return value == null ? null : ResourceTable.Resolve(value);
        }

        /// <summary>
        /// Sets what every view takes from its element: id, visibility, enabled, size.
        /// </summary>
        public void ApplyTo(View view)
        {
            var id = this["id"];
            if (id != null)
            {
                view.Id = id == "@android:id/text1" ? Android.Resource.Id.Text1 : ResourceTable.Reference(id);
            }
            switch (this["visibility"])
            {
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
            }
            if (this["enabled"] == "false")
            {
                view.Enabled = false;
            }
            if (this["layout_width"] != null || this["layout_height"] != null)
            {
                view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(this["layout_width"]), Size(this["layout_height"]));
            }
            view.ContentDescription = Text("contentDescription");
            var background = this["background"];
            if (background != null)
            {
                if (background.StartsWith("#", StringComparison.Ordinal))
                {
                    view.SetBackgroundColor(Android.Graphics.Color.ParseColor(background));
                }
                else if (ResourceTable.Reference(background) != 0)
                {
                    view.SetBackgroundResource(ResourceTable.Reference(background));
                }
            }
        }

        int Size(string text)
        {
            if (text == null || text == "wrap_content")
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
            if (text == "match_parent" || text == "fill_parent")
            {
                return ViewGroup.LayoutParams.MatchParent;
            }
            try
            {
                return (int)ResourceTable.Dimension(text, Device.Resources.DisplayMetrics);
            }
            catch (FormatException)
            {
                return ViewGroup.LayoutParams.WrapContent;
            }
        }
    }
}
