/*
 * Fills a recipe's ingredients and directions by finding fixed heading texts under recipeNode and
 * reading the list items inside each heading's parent element. Ingredients become separate lines
 * and directions become numbered lines. A heading that is not found leaves its field untouched,
 * and the task always completes with true.
 */
using System;
using System.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class BingingWithBabish : EmptyProvider
	{
		public override string Host => "bingingwithbabish.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
			// The match on InnerText is exact, so extra spaces or different casing around
			// "Ingredients" make the lookup return null and skip the section.
			var ingredientNode = recipeNode.Descendants("h3")
				.Where(c => c.InnerText == "Ingredients")
				.FirstOrDefault()
				?.ParentNode;

			if (ingredientNode != null)
			{

				var ingredients = ingredientNode
					.Descendants()
					.Where(n => n.Name.ToLower() == "li")
					.Select(n => n.InnerText);

				recipe.Ingredients = Utils.ConvertListToSeparateLines(
					ingredients.Select(s => Utils.CleanWhiteSpace(s)));
			}

			var directionNode = recipeNode.Descendants("h1")
				.Where(c => c.InnerText == "Method")
				.FirstOrDefault()
				?.ParentNode;

			if (directionNode != null)
			{

				var directions = directionNode
					.Descendants()
					.Where(n => n.Name.ToLower() == "li")
					.Select(n => n.InnerText);

				recipe.Directions = Utils.ConvertListToNumberedLines(
					directions.Select(s => Utils.CleanWhiteSpace(s)),
					AddDirectionLineNumbers);
			}

			return Task.FromResult(true);
		}
	}

}
