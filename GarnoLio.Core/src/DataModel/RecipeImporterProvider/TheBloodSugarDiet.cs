/*
 * Reads the title, ingredients and directions from a page whose sections are marked by class
 * names. Each section's paragraphs are split on line breaks, so one paragraph can yield several
 * entries. Every field is assigned even when nothing is found, using an empty title and empty
 * lists.
 */
using System;
using System.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class TheBloodSugarDiet : EmptyProvider
	{
		public override string Host => "thebloodsugardiet.com";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
			recipe.Title = recipeNode.Descendants()
					.Where(c => c.Name == "h2")
					.Select(d => d.InnerText)
					.FirstOrDefault()
					?? "";

			// Splitting the class attribute on spaces lets "ingredients" match as one of several
			// classes. With no such element, the chain falls back to an empty sequence.
			var allIngredientText = recipeNode.Descendants()
				.Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients"))
				.FirstOrDefault()
				?.Descendants("p")
				.Select(n => n.InnerText)
				?? Enumerable.Empty<string>();

			// For example, the text "2 eggs\n1 cup oats" splits into two pieces, and each is
			// cleaned and kept as its own ingredient.
			var ingredients = allIngredientText
				.SelectMany(
					all => all.Split('\n', '\r')
						.Select(d => { return Utils.CleanWhiteSpace(d); })
						.Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />")
						.Select(s => s), (all, ingredient) => { return ingredient; });

			recipe.Ingredients = Utils.ConvertListToSeparateLines(
				ingredients.Select(s => Utils.CleanWhiteSpace(s)));

			var allDirectionText = recipeNode.Descendants()
					.Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method"))
					.FirstOrDefault()
					?.Descendants("p")
					.Select(n => n.InnerText)
					?? Enumerable.Empty<string>();

			var directions = allDirectionText
				.SelectMany(
					all => all.Split('\n', '\r')
						.Select(d => { return Utils.CleanWhiteSpace(d); })
						.Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />")
						.Select(s => s), (all, direction) => { return direction; });

			recipe.Directions = Utils.ConvertListToNumberedLines(
				directions.Select(s => Utils.CleanWhiteSpace(s)),
				AddDirectionLineNumbers);

			return Task.FromResult(true);
		}
	}

}
