// Stand-in for Android.Views.LayoutInflater: builds the stand-in views of a layout resource (Resources/layout XML) by tag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.StandIn;
using Android.Util;

namespace Android.Views
{
    /// <summary>
    /// Reads a layout's XML and makes a view per element: the tag names the view class (a short name of
    /// Android.Widget / Android.Views / Android.Webkit, or a full name, matched ignoring case, among the
    /// stand-in's and the app's classes); include and merge are followed; the attributes go to the view's
    /// (Context, IAttributeSet) constructor.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        static List<Type> allViewTypes;

        readonly Context context;

        public LayoutInflater(Context context)
        {
            this.context = context;
        }

        public Context Context
        {
            get { return context; }
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>
        /// Inflates the layout; attached to root it answers root, else the layout's own top view.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = FrameworkLayout(resource) ?? XDocument.Load(ResourceTable.FilePath(resource)).Root;
            // A merge root is added to root whatever attachToRoot says. Android throws an
            // InflateException unless a root is given and attachToRoot is true.
            if (element.Name.LocalName == "merge")
            {
                AddChildren(element, root);
                return root;
            }
            var view = Create(element);
            // When the view is not attached, root is not used at all. Android still asks root to
            // build layout params from the tag's attributes and sets them on the returned view.
            if (attachToRoot && root != null)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        static XElement FrameworkLayout(int resource)
        {
            switch (resource)
            {
                case Android.Resource.Layout.SimpleListItem1:
                case Android.Resource.Layout.SimpleSpinnerDropDownItem:
                case Android.Resource.Layout.SimpleDropDownItem1Line:
                case Android.Resource.Layout.SimpleSpinnerItem:
                    return new XElement("TextView", new XAttribute("id", "@android:id/text1"));
            }
            return null;
        }

        View Create(XElement element)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "layout");
                var included = XDocument.Load(ResourceTable.FilePath(ResourceTable.Reference(layout.Value))).Root;
                var view = Create(included);
                var id = element.Attributes().FirstOrDefault(a => a.Name.LocalName == "id");
                if (id != null)
                {
                    view.Id = ResourceTable.Reference(id.Value);
                }
                return view;
            }
            var attributes = new LayoutAttributes(element);
            var type = ViewType(element.Name.LocalName, element.HasElements);
            View created;
            var withAttributes = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            if (withAttributes != null)
            {
                created = (View)withAttributes.Invoke(new object[] { context, attributes });
            }
            else
            {
                created = (View)Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { context }, null);
                attributes.ApplyTo(created);
            }
            var group = created as ViewGroup;
            if (group != null)
            {
                AddChildren(element, group);
            }
            return created;
        }

        void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                // requestFocus and tag elements are skipped, and a nested merge is flattened into
                // the parent. Android focuses or tags the parent and throws on a merge that is not
                // the root.
                if (name == "requestFocus" || name == "tag")
                {
                    continue;
                }
                if (name == "merge")
                {
                    AddChildren(child, parent);
                    continue;
                }
                parent.AddView(Create(child));
            }
        }

        /// <summary>
        /// The view class of a tag; a plain View or FrameLayout for a tag the stand-in lacks.
        /// </summary>
        static Type ViewType(string tag, bool hasChildren)
        {
            // An unknown tag gives a plain View or FrameLayout here, where Android throws an
            // InflateException. A dotted name is also matched ignoring case, unlike Android's
            // exact class lookup.
            lock (viewTypes)
            {
                Type type;
                if (viewTypes.TryGetValue(tag, out type))
                {
                    return type;
                }
                if (allViewTypes == null)
                {
                    allViewTypes = AppDomain.CurrentDomain.GetAssemblies()
                        .Where(a => !a.IsDynamic)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                        .Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                        .ToList();
                }
                IEnumerable<Type> candidates;
                if (tag.Contains('.'))
                {
                    candidates = allViewTypes.Where(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase)).ToList();
                    var exact = candidates.FirstOrDefault();
                    if (exact != null && exact.Assembly == typeof(View).Assembly)
                    {
                        candidates = allViewTypes.Where(t => t.Name == exact.Name && exact.IsAssignableFrom(t)).ToList();
                    }
                    else if (exact == null)
                    {
                        var shortName = tag.Substring(tag.LastIndexOf('.') + 1);
                        candidates = allViewTypes.Where(t => t.Name == shortName);
                    }
                }
                else
                {
                    candidates = allViewTypes.Where(t => t.Name == tag && (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views" || t.Namespace == "Android.Webkit"));
                }
                // Of a support class and the AndroidX class it derives from, the most derived serves both.
                type = candidates.FirstOrDefault(t => !candidates.Any(other => other != t && t.IsAssignableFrom(other)))
                    ?? (hasChildren ? typeof(Android.Widget.FrameLayout) : typeof(View));
                viewTypes[tag] = type;
                return type;
            }
        }
    }
}
