/*
 * Reads only the ingredient list from a nigella.com page; this override sets no other recipe field
 * and returns an already completed task.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class Nigella : Microdata
	{
		public override string Host
		{
			get
			{
				return "nigella.com";
			}
		}
		public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
			if (ingredients != null)
			{
				// Elements whose itemprop is recipeIngredient are taken together with h3 headings
				// in document order, so each heading stays before its ingredient lines.
				var data = ingredients.Descendants().Where(c => c.GetAttributeValue("itemprop", "") == "recipeIngredient" || c.Name == "h3").Select(n => n.InnerText);
				recipe.Ingredients = Utils.ConvertListToSeparateLines(data.Select(s => Utils.CleanWhiteSpace(s)));
			}
			return Task.FromResult(true);
		}
	}
}
