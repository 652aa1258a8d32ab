/*
 * Extracts ingredients, serving size and directions from a buzzfeed.com recipe post. It finds
 * section title elements by their text, then reads the paragraphs under each title's grandparent.
 * A section whose title is absent is skipped.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class TastyOnBuzzFeed : EmptyProvider
	{
		public override string Host
		{
			get
			{
				return "buzzfeed.com";
			}
		}
		public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "js-subbuzz__title-text" && c.InnerText.Contains("INGREDIENTS")).FirstOrDefault();
			if (ingredients != null)
			{
				// Only p elements with no class, or an empty one, are used. Each text is split on
				// \n and \r, so a \r\n pair leaves an empty piece; empty, blank and literal <br />
				// pieces are dropped before flattening.
				var data = ingredients.ParentNode.ParentNode.Descendants("p").Where(c => c.GetAttributeValue("class", "") == "").Select(n => n.InnerText).SelectMany(all => all.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />").Select(s => s), (all, ingredient) => ingredient);
				recipe.Ingredients = Utils.ConvertListToSeparateLines(data.Select(s => Utils.CleanWhiteSpace(s)));

				// Serving size comes from the sub_buzz_desc paragraph under the title's parent,
				// one level closer than the ingredient search.
				recipe.ServingSize = ingredients.ParentNode.Descendants("p").Where(c => c.GetAttributeValue("class", "") == "sub_buzz_desc").Select(n => n.InnerText).FirstOrDefault();
			}
			var directions = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "js-subbuzz__title-text" && c.InnerText.Contains("PREPARATION")).FirstOrDefault();
			if (directions != null)
			{
				// Unlike ingredients, direction paragraphs are taken whatever their class.
				var data = directions.ParentNode.ParentNode.Descendants("p").Select(n => n.InnerText).SelectMany(all => all.Split('\n', '\r').Select(d => Utils.CleanWhiteSpace(d)).Where(s => !string.IsNullOrWhiteSpace(s) && s != "<br />").Select(s => s), (all, direction) => direction);
				recipe.Directions = Utils.ConvertListToNumberedLines(data, AddDirectionLineNumbers);
			}
			return Task.FromResult(true);
		}
	}
}
