using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Reads Apple property list (PLIST) XML into plain objects.
    /// </summary>
    public static class PList
    {
        /// <summary>
        /// Turns one PLIST value element into its object: dict into Dictionary&lt;string, object&gt;,
        /// array into List&lt;object&gt;, string, integer into int (long when too large), real into
        /// double, true/false into bool, date into DateTime and data into byte[].
        /// </summary>
        public static object ParsePListNode(XElement node)
        {
            if (node == null)
                return null;

            switch (node.Name.LocalName)
            {
                case "dict":
                    var dict = new Dictionary<string, object>();
                    var elements = node.Elements().ToList();
                    for (int i = 0; i + 1 < elements.Count; i += 2)
                    {
                        // Each key element is followed by its value element.
                        dict[elements[i].Value] = ParsePListNode(elements[i + 1]);
                    }
                    return dict;
                case "array":
                    return node.Elements().Select(ParsePListNode).ToList();
                case "string":
                case "key":
                    return node.Value;
                case "integer":
                    var text = node.Value.Trim();
                    if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                        return intValue;
                    return long.Parse(text, NumberStyles.Integer, CultureInfo.InvariantCulture);
                case "real":
                    return double.Parse(node.Value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                case "true":
                    return true;
                case "false":
                    return false;
                case "date":
                    return DateTime.Parse(node.Value.Trim(), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                case "data":
                    return Convert.FromBase64String(string.Concat(node.Value.Where(c => !char.IsWhiteSpace(c))));
                default:
                    return null;
            }
        }
    }
}
