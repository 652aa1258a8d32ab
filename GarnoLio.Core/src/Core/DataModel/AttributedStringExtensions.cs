/*
 * Turns HTML nodes into formatted attributed-string lines, and joins attributed strings into one
 * HTML string. Each node becomes one line. Runs of that node's direct children that share bold and
 * italic flags are merged into a single item.
 */
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface.DataModel;
using System.Collections.Generic;
using System.Linq;

namespace GarnoLio.Core.DataModel
{
    public static class AttributedStringExtensions
    {
        public static string AsHtml(this IEnumerable<AttributedString> attributedStrings)
        {
            // An empty sequence gives an empty string, and a single element gets no "<br />".
            return string.Join("<br />", attributedStrings.Select(s => s.HtmlFormattedValue));

        }

        public static List<string> GetAttributedStringFromHtmlNodes(this IEnumerable<HtmlNode> nodes)
        {
            List<string> lines = new List<string>();

            foreach (var node in nodes)
            {
                AttributedString line = new AttributedString();
                var stepDescendants = node.ChildNodes;

                AttributedStringItem currentItem = null;

                foreach (HtmlNode child in stepDescendants)
                {
                    // A child counts as bold if any descendant is a b tag, so all of a span's text
                    // is bold even when only part of it sits in a b tag. Italic is decided the
                    // same way.
                    var isBold = child.Name == "b" || child.Descendants("b").Count() > 0;
                    var isItalic = child.Name == "i" || child.Descendants("i").Count() > 0;

                    var asItem = new AttributedStringItem(WebUtils.HtmlDecode(child.InnerText), isBold, isItalic, false, false);

                    // This merges neighbouring children that share both flags. For example,
                    // children "<b>A</b>", "<b>B</b>", "c" become a bold "AB" item followed by a
                    // plain "c" item.
                    if (currentItem != null && currentItem.IsBold == asItem.IsBold && currentItem.IsItalic == asItem.IsItalic)
                    {
                        currentItem.Text = currentItem.Text + asItem.Text;
                    }
                    else
                    {
                        line.Append(asItem);
                        currentItem = asItem;
                    }
                }

                lines.Add(line.ToFormattedValue());
            }

            return lines;
        }
    }

}
