namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// A run of text in one style within an AttributedString. Highlighted runs are the quantities
    /// of an ingredient, which the app may show in bold; link runs are web addresses.
    /// </summary>
    public class AttributedStringItem
    {
        public AttributedStringItem(string text, bool isBold, bool isItalic, bool isHighlighted, bool isLink)
        {
            Text = text;
            IsBold = isBold;
            IsItalic = isItalic;
            IsHighlighted = isHighlighted;
            IsLink = isLink;
        }

        public string Text { get; set; }
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsHighlighted { get; set; }
        public bool IsLink { get; set; }
    }
}
