/*
 * Pulls ingredients, directions and notes from a page, finding each section by an h3 heading under
 * recipeNode and turning the paragraphs in the heading's parent element into the field's lines. A
 * heading that is not found leaves its field as it was. Directions are numbered, ingredients and
 * notes stay plain lines, and the task always completes with true.
 */
using System;
using System.Linq;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class CuisineFuteeParentsPresses : EmptyProvider
	{
		public override string Host => "cuisinefuteeparentspresses.telequebec.tv";

        public override Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
			// InnerText is compared without decoding, so the heading must match the entity-encoded
			// form "&#233;". The heading's parent is taken as the section holding the paragraphs.
			var ingredientNode = recipeNode.Descendants("h3")
				.Where(n => n.InnerText == "Ingr&#233;dients")
				.FirstOrDefault()
				?.ParentNode;

			if (ingredientNode != null)
			{

                // Every p below the parent is taken, including empty ones, so a blank paragraph is
                // passed on to the line builder as its own entry.
                var ingredients = ingredientNode
					.Descendants("p")
					.Select(s => Utils.CleanWhiteSpace(s.InnerText));

				recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredients);
			}

			var directionNode = recipeNode.Descendants("h3")
				.Where(n => n.InnerText == "Pr&#233;paration")
				.FirstOrDefault()
				?.ParentNode;

			if (directionNode != null)
			{

                var directions = directionNode
					.Descendants("p")
					.Select(s => Utils.CleanWhiteSpace(s.InnerText));

				recipe.Directions = Utils.ConvertListToNumberedLines(
					directions.Select(s => Utils.CleanWhiteSpace(s)),
					AddDirectionLineNumbers);
			}

			// Either the singular or the plural heading is accepted, and the first match in
			// document order wins.
			var notesNode = recipeNode.Descendants("h3")
				.Where(n => n.InnerText == "Note" || n.InnerText == "Notes")
				.FirstOrDefault()
				?.ParentNode;

			if (notesNode != null)
			{
				var notes = notesNode
					.Descendants("p")
					.Select(s => Utils.CleanWhiteSpace(s.InnerText));

				recipe.Notes = Utils.ConvertListToSeparateLines(notes);
			}

			return Task.FromResult(true);
		}
	}

}
