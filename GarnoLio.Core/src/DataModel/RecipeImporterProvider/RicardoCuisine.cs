/*
 * Fills the title, times, servings, ingredients and directions from a ricardocuisine.com page.
 * Class attributes here must equal the whole string, so an element with an extra class is not
 * found. Each section is skipped when its container is missing, which leaves that field unchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class RicardoCuisine : EmptyProvider
	{
		public override string Host
		{
			get
			{
				return "ricardocuisine.com";
			}
		}
		public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-content").FirstOrDefault()?.Descendants("h1").Select(n => n.InnerText).FirstOrDefault();
			var cookingNode = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "recipe-content").FirstOrDefault()?.Descendants("dl").FirstOrDefault();
			if (cookingNode != null)
			{
				var data = cookingNode.Descendants().Where(n => n.Name == "dt" || n.Name == "dd");

				// The dt and dd nodes form one ordered list, such as Preparation, dd, Cooking, dd,
				// Servings, dd. SkipWhile stops at the label and Skip(1) moves to the dd after it,
				// whose first meta content value is parsed. A missing label passes null to
				// ParseXMLDuration.
				recipe.PreparationTime = Utils.ParseXMLDuration(data.SkipWhile(n => n.InnerText != "Preparation").Skip(1).Take(1).FirstOrDefault()?.Descendants("meta").FirstOrDefault()?.Attributes["content"].Value);
				recipe.CookingTime = Utils.ParseXMLDuration(data.SkipWhile(n => n.InnerText != "Cooking").Skip(1).Take(1).FirstOrDefault()?.Descendants("meta").FirstOrDefault()?.Attributes["content"].Value);

				// Servings is the raw text of the dd after the label, with no whitespace cleanup.
				recipe.ServingSize = data.SkipWhile(n => n.InnerText != "Servings").Skip(1).Take(1).FirstOrDefault()?.InnerText;
			}

			var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "ingredients").FirstOrDefault();
			if (ingredients != null)
			{
				var data = ingredients.Descendants().Where(c => c.Name == "span" || c.Name == "h3").Select(n => n.InnerText);
				recipe.Ingredients = Utils.ConvertListToSeparateLines(data.Select(s => Utils.CleanWhiteSpace(s)));
			}

			var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "") == "preparation").FirstOrDefault();
			if (method != null)
			{

				var data = method.Descendants().Where(c => c.Name == "span" || c.Name == "h3").Select(n => n.InnerText);
				// Direction text is passed on without CleanWhiteSpace, unlike the ingredients.
				recipe.Directions = Utils.ConvertListToNumberedLines(data, AddDirectionLineNumbers);
			}
			return Task.FromResult(true);
		}
	}
}
