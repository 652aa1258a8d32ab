/*
 * For eatingwell.com, CustomParse only loads the open graph image into the recipe and sets no
 * other field here.
 */
using GarnoLio.Core.Interface;
using System;
using System.Threading.Tasks;
using HtmlAgilityPack;

namespace GarnoLio.DataModel.RecipeImporterProvider
{
    public class EatingWell : Microdata
    {
        public override string Host => "eatingwell.com";

        public override async Task CustomParse(Uri uri, HtmlDocument htmlDoc, global::GarnoLio.Core.DataModel.Recipe recipe, bool loadImage)
        {
            await LoadOpenGraphImage(uri, htmlDoc, recipe, loadImage);
        }
    }
}
