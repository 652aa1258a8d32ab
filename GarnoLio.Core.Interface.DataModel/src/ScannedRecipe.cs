namespace GarnoLio.Core.Interface.DataModel
{
    /// <summary>
    /// The parts of a recipe that the web service reads out of a scan or a text, as sent to and from
    /// it. Times are in minutes, 0 when not found; a text part not found is null.
    /// </summary>
    public class ScannedRecipe
    {
        public string Title { get; set; }
        public string Source { get; set; }
        public string ServingSize { get; set; }
        public int PreparationTime { get; set; }
        public int CookingTime { get; set; }
        public string Ingredients { get; set; }
        public string Directions { get; set; }
        public string Notes { get; set; }
    }
}
