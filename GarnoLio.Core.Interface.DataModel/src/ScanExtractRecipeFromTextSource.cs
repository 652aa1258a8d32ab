namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// Where the text of a social post sent for recipe extraction comes from.
    /// </summary>
    public enum ScanExtractRecipeFromTextSource
    {
        FacebookDescription,
        InstagramDescription,
        TikTokDescription
    }
}
