/*
 * Fills ingredients, directions and serving size from elements found by class name under
 * recipeNode. Ingredients come from the text nodes of each paragraph, split on line breaks, so
 * lines separated by br tags become separate entries. Directions take both paragraph and list-item
 * text and are numbered. Ingredients and directions are set only when their container exists,
 * while serving size is always assigned and becomes null when absent.
 */
using System;
using System.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class VegNews : EmptyProvider
	{
		public override string Host => "vegnews.com";

		public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			var ingredients = recipeNode.Descendants()
				.Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-ingredients"))
				.FirstOrDefault()
				?.Descendants("p")
				.SelectMany(
					all => all.Descendants("#text").SelectMany(
						n2 => n2.InnerText
							.Split('\n', '\r')
							.Select(d => { return Utils.CleanWhiteSpace(d); })
							.Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />")
							.Select(s => s)),
					(all, ingredient) => { return ingredient; });

			if (ingredients != null)
				recipe.Ingredients = Utils.ConvertListToSeparateLines(
					ingredients.Select(s => Utils.CleanWhiteSpace(s)));

			var directionNodes = recipeNode.Descendants()
				.Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-instructions"))
				.FirstOrDefault();

			if (directionNodes != null)
			{
				var directions = directionNodes.Descendants()
					.Where(n => n.Name == "p" || n.Name == "li")
					.Select(s => Utils.CleanWhiteSpace(s.InnerText));

				recipe.Directions = Utils.ConvertListToNumberedLines(
					directions.Select(s => Utils.CleanWhiteSpace(s)),
					AddDirectionLineNumbers);
			}

			// Here the class must equal "recipe-serves" exactly, unlike the other lookups, which
			// accept it among several classes.
			recipe.ServingSize = recipeNode.Descendants()
				.Where(c => c.GetAttributeValue("class", "") == "recipe-serves")
				.Select(n => n.InnerText)
				.FirstOrDefault();

			return Task.FromResult(true);
		}
	}
}
