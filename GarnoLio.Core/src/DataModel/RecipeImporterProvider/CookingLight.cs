/*
 * Reuses the MyRecipes import logic unchanged for pages on this host, overriding only the host
 * name.
 */
using HtmlAgilityPack;
using Newtonsoft.Json.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Net.Http;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class CookingLight : MyRecipes
    {
        public override string Host => "cookinglight.com";
    }
}
