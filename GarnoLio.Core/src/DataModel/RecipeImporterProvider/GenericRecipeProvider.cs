/*
 * Hands parsing to fresh Microdata, Microformat and RdfData instances in that order, returning
 * true at the first that reports success and false if none does.
 */
using System;
using System.Threading.Tasks;
using HtmlAgilityPack;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
	public class GenericRecipeProvider : RecipeImporterProviderBase
	{
        public override string Host { get { return string.Empty; } }

        public override async Task<bool> BaseParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            // Each attempt writes into the same recipe object, and a later attempt runs only after
            // the earlier one returns false.
            if (await new Microdata().BaseParse(uri, htmlDoc, recipe, loadImage))
                return true;

            if (await new Microformat().BaseParse(uri, htmlDoc, recipe, loadImage))
                return true;

            if (await new RdfData().BaseParse(uri, htmlDoc, recipe, loadImage))
                return true;

            return false;
        }
    }
}
