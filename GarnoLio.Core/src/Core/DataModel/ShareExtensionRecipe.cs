/*
 * Carries one recipe as a flat data object that Newtonsoft.Json maps to and from JSON by property
 * name. The static factory turns a JSON string into an instance. All state is public settable
 * properties, and nothing is validated or derived here.
 */
using Newtonsoft.Json;

namespace GarnoLio.Core.DataModel
{
    public class ShareExtensionRecipe
    {
        public string Title { get; set; }
        public string Course { get; set; }
        public string[] Courses { get; set; }
        public string[] Categories { get; set; }
        public string[] Collections { get; set; }
        public string Source { get; set; }
        public string ServingSize { get; set; }
        public int PreparationTime { get; set; }
        public int CookingTime { get; set; }
        public string Ingredients { get; set; }
        public string Directions { get; set; }
        public string Notes { get; set; }
        public int Rating { get; set; }
        public bool IsFavourite { get; set; }

        /// <summary>
        /// Ten separate image slots hold raw bytes, and Json.NET writes byte arrays as base64
        /// strings.
        /// </summary>
        public byte[] Photo { get; set; }
        public byte[] Photo1 { get; set; }
        public byte[] Photo2 { get; set; }
        public byte[] Photo3 { get; set; }
        public byte[] Photo4 { get; set; }
        public byte[] Photo5 { get; set; }
        public byte[] Photo6 { get; set; }
        public byte[] Photo7 { get; set; }
        public byte[] Photo8 { get; set; }
        public byte[] Photo9 { get; set; }

        public string ShareId { get; set; }

        public string NutServingSize { get; set; }
        /// <summary>
        /// These are nullable so that an absent or null nutrition value stays null rather than
        /// becoming zero.
        /// </summary>
        public double? NutCalories { get; set; }
        public double? NutTotalFat { get; set; }
        public double? NutSaturatedFat { get; set; }
        public double? NutCholesterol { get; set; }
        public double? NutSodium { get; set; }
        public double? NutTotalCarbohydrate { get; set; }
        public double? NutDietaryFiber { get; set; }
        public double? NutSugars { get; set; }
        public double? NutProtein { get; set; }

        public string[] LinkedRecipeIds { get; set; }

        public System.DateTime?   AddedDate { get; set; }

        /// <summary>
        /// Any exception, including one from malformed JSON, is swallowed and yields null, so
        /// callers cannot tell bad input from a JSON null literal.
        /// </summary>
        public static ShareExtensionRecipe DeserializeFromJson(string json)
        {
            try { return JsonConvert.DeserializeObject<ShareExtensionRecipe>(json); }
            catch { return null; }
        }
    }
}
