/*
 * Importer for allrecipes.co.uk on the microdata parser with numbered directions; its only custom
 * step passes the URI, page, recipe and image flag to the inherited LoadOpenGraphImage and awaits
 * it.
 */
using HtmlAgilityPack;
using System;
using System.Threading.Tasks;
using GarnoLio.Core.Common;
using GarnoLio.Core.DataModel;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class AllRecipesUK : Microdata
    {
        public override string Host => "allrecipes.co.uk";

        public override bool AddDirectionLineNumbers => true;

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, Recipe recipe, bool loadImage)
        {
            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);

        }
    }
}
