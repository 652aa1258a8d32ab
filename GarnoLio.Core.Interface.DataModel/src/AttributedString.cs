using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// One line of recipe text as runs of plain, bold and italic text. In the formatted value that a
    /// recipe stores, bold text sits between &lt;b&gt; and &lt;/b&gt; and italic text between
    /// &lt;i&gt; and &lt;/i&gt;; any other text, including other tags, is plain text.
    /// </summary>
    public class AttributedString
    {
        private static readonly Regex formattingTag = new Regex(@"<(/?)([bi])>", RegexOptions.IgnoreCase);
        private static readonly Regex webAddress = new Regex(@"https?://[^\s<>""]+", RegexOptions.IgnoreCase);

        public AttributedString()
        {
            Items = new List<AttributedStringItem>();
        }

        /// <summary>
        /// Reads a formatted value. A tag left open runs to the end of the line; web addresses in
        /// the text become link runs.
        /// </summary>
        public AttributedString(string formattedValue) : this()
        {
            if (string.IsNullOrEmpty(formattedValue))
            {
                return;
            }

            var isBold = false;
            var isItalic = false;
            var index = 0;
            foreach (Match tag in formattingTag.Matches(formattedValue))
            {
                AppendWithLinks(formattedValue.Substring(index, tag.Index - index), isBold, isItalic);
                var isOpening = tag.Groups[1].Value.Length == 0;
                if (char.ToLowerInvariant(tag.Groups[2].Value[0]) == 'b')
                {
                    isBold = isOpening;
                }
                else
                {
                    isItalic = isOpening;
                }
                index = tag.Index + tag.Length;
            }
            AppendWithLinks(formattedValue.Substring(index), isBold, isItalic);
        }

        public List<AttributedStringItem> Items { get; private set; }

        /// <summary>
        /// The text without any formatting: the runs' text joined.
        /// </summary>
        public string UnformattedValue
        {
            get { return string.Concat(Items.Select(i => i.Text)); }
        }

        /// <summary>
        /// The text as HTML: encoded, with &lt;b&gt;, &lt;i&gt; and links to the web addresses.
        /// </summary>
        public string HtmlFormattedValue
        {
            get
            {
                var builder = new StringBuilder();
                foreach (var item in Items)
                {
                    var html = WebUtility.HtmlEncode(item.Text);
                    if (item.IsLink)
                    {
                        html = "<a href=\"" + html + "\">" + html + "</a>";
                    }
                    if (item.IsItalic)
                    {
                        html = "<i>" + html + "</i>";
                    }
                    if (item.IsBold)
                    {
                        html = "<b>" + html + "</b>";
                    }
                    builder.Append(html);
                }
                return builder.ToString();
            }
        }

        public void Append(AttributedStringItem item)
        {
            Items.Add(item);
        }

        public void AppendPlainText(string text)
        {
            Append(new AttributedStringItem(text, false, false, false, false));
        }

        public void AppendBold(string text)
        {
            Append(new AttributedStringItem(text, true, false, false, false));
        }

        /// <summary>
        /// The formatted value to store: the text with its bold and italic tags, read back by the
        /// constructor. Runs of the same formatting (a link in bold text) share one pair of tags.
        /// </summary>
        public string ToFormattedValue()
        {
            var builder = new StringBuilder();
            var isBold = false;
            var isItalic = false;
            foreach (var item in Items.Where(i => !string.IsNullOrEmpty(i.Text)))
            {
                if (isItalic && (!item.IsItalic || item.IsBold != isBold))
                {
                    builder.Append("</i>");
                    isItalic = false;
                }
                if (isBold != item.IsBold)
                {
                    builder.Append(isBold ? "</b>" : "<b>");
                    isBold = item.IsBold;
                }
                if (!isItalic && item.IsItalic)
                {
                    builder.Append("<i>");
                    isItalic = true;
                }
                builder.Append(item.Text);
            }
            return builder.Append(isItalic ? "</i>" : string.Empty).Append(isBold ? "</b>" : string.Empty).ToString();
        }

        public override string ToString()
        {
            return UnformattedValue;
        }

        private void AppendWithLinks(string text, bool isBold, bool isItalic)
        {
            var index = 0;
            foreach (Match address in webAddress.Matches(text))
            {
                if (address.Index > index)
                {
                    Append(new AttributedStringItem(text.Substring(index, address.Index - index), isBold, isItalic, false, false));
                }
                Append(new AttributedStringItem(address.Value, isBold, isItalic, false, true));
                index = address.Index + address.Length;
            }
            if (index < text.Length)
            {
                Append(new AttributedStringItem(text.Substring(index), isBold, isItalic, false, false));
            }
        }
    }
}
