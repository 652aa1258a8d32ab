/*
 * Applies the MyRecipes parsing unchanged, changing only the matched host name.
 */
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class FoodAndWine : MyRecipes
    {
        public override string Host => "foodandwine.com";
    }
}
