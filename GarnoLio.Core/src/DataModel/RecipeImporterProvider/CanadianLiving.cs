/*
 * Fills a Recipe's title, ingredients and directions from a canadianliving.com page. It searches
 * the inherited recipeNode for elements whose space-separated class list holds a given token.
 * Ingredient markup is pruned in place before its text is read, so the call changes the
 * HtmlDocument.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class CanadianLiving : EmptyProvider
	{
		public override string Host
		{
			get
			{
				return "canadianliving.com";
			}
		}
		public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
		{
			// The title is the first h1 inside the first recipe-header element, or null when no
			// such element exists.
			recipe.Title = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("recipe-header")).FirstOrDefault()?.Descendants("h1").First().InnerText;

			var ingredients = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("ingredients")).FirstOrDefault();
			if (ingredients != null)
			{

				// Empties the original quantity and unit spans, and any singular or plural name
				// not marked active, so the li text keeps only the shown form; with 'egg' plain
				// and 'eggs' active, only 'eggs' remains. ToList takes a snapshot so the tree
				// isn't changed mid-enumeration.
				foreach (var node in ingredients.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("quantityOriginal") || c.GetAttributeValue("class", "").Split(' ').Contains("unitOriginal") || c.GetAttributeValue("class", "").Split(' ').Contains("metricUnitOriginal") || (c.GetAttributeValue("class", "").Split(' ').Contains("ingredientSingular") && !c.GetAttributeValue("class", "").Split(' ').Contains("active")) || (c.GetAttributeValue("class", "").Split(' ').Contains("ingredientPlural") && !c.GetAttributeValue("class", "").Split(' ').Contains("active"))).ToList())
					node.RemoveAll();

				// li items and h6 headings are read in document order, so headings stay among
				// their ingredients.
				var data = ingredients.Descendants().Where(n => n.Name.ToLower() == "li" || n.Name.ToLower() == "h6").Select(n => n.InnerText);
				recipe.Ingredients = Utils.ConvertListToSeparateLines(data.Select(s => Utils.CleanWhiteSpace(s)));
			}

			var method = recipeNode.Descendants().Where(c => c.GetAttributeValue("class", "").Split(' ').Contains("method")).FirstOrDefault();
			if (method != null)
			{

				var data = method.Descendants().Where(n => n.Name.ToLower() == "p").Select(n => n.InnerText);
				recipe.Directions = Utils.ConvertListToNumberedLines(data.Select(s => Utils.CleanWhiteSpace(s)), AddDirectionLineNumbers);
			}
			return Task.FromResult(true);
		}
	}
}
