/*
 * Packs recipes into a zip archive made of one HTML page, recipes.html, holding every recipe's
 * markup, plus one image entry per photo under images/. ExportRecipesAsHtml drives the export: it
 * pauses sync, reloads each recipe by id, appends the block built by GetHtmlDescriptionForExport,
 * then walks the recipes a second time to write photo bytes. Both the page's img src values and
 * the zip entry names come from PhotoFilename, so the links in the page resolve to the entries
 * beside it. The page pairs readable text with meta tags whose itemprop values hold raw data for a
 * later import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using HtmlAgilityPack;
using Localization.Core;
using GarnoLio.Core.Common;
using GarnoLio.Core.Interface;
using GarnoLio.Core.Sync;
using ICSharpCode.SharpZipLib.Zip;
using Formatting = GarnoLio.Core.Common.Formatting;

namespace GarnoLio.Core.DataModel
{
    /// <summary>
    /// Holds no instance state, so one instance can run several exports; the export file name is
    /// recomputed from the clock on every read.
    /// </summary>
    public class FileExporterBase
    {
        /// <summary>
        /// Descriptive label for the export file type: a fixed prefix followed by the localized
        /// word for "file".
        /// </summary>
        public static string FileNameDescription
        {
            get
            {
                return "GarnoLio .zip " + AppResources.App_File_lowercase;
            }
        }

        /// <summary>
        /// Each read computes a fresh timestamp, so a name read twice across a second boundary can
        /// differ; read it once and reuse the value.
        /// </summary>
        public string ExportFileName
        {
            get
            {
                return ExportFileNameWithoutExtension + ExportFileNameExtension;
            }
        }

        public string ExportFileNameWithoutExtension
        {
            get
            {
                // Built from the local clock; 5 March 2024 at 09:07:03 gives
                // "GarnoLio_20240305_090703". Each part reads DateTime.Now separately, so a
                // call exactly at a second or day boundary can mix two moments. Two exports in the
                // same second get the same name.
                return string.Format("GarnoLio_{0:0000}{1:00}{2:00}_{3:00}{4:00}{5:00}", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            }
        }

        public string ExportFileNameExtension
        {
            get
            {
                return ".zip";
            }
        }


        /// <summary>
        /// Builds a new repository on each read and returns non-deleted recipes sorted by title
        /// with current-culture, case-insensitive comparison, so "apple" sorts before "Banana". The
        /// sort is deferred and runs again each time the sequence is enumerated, which happens
        /// twice in ExportRecipesAsHtml.
        /// </summary>
        public static IEnumerable<Recipe> AllRecipesToExport
        {
            get
            {
                return new RecipeRepository().GetAllExceptDeleted().OrderBy(r => r.Title, StringComparer.CurrentCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Returns how many recipes were written into the page, not how many photos. The recipes
        /// sequence is enumerated twice, once for the page and once for the photos, so it must
        /// yield the same recipes in the same order both times, or photos and page links fall out
        /// of step.
        /// </summary>
        public async Task<int> ExportRecipesAsHtml(IEnumerable<Recipe> recipes, Stream outputStream, CancellationToken cancellationToken)
        {
            try
            {
                // Sync stays off for the whole export; the finally block turns it back on after
                // success, an exception or cancellation.
                SyncManager.Instance.DisableSync(true);

                int recipeCount = 0;
                // Waits one second before any recipe is read; the token is not passed to this
                // delay, so cancellation is only seen once the loop starts.
                await Task.Delay(TimeSpan.FromSeconds(1));
                RecipeRepository recipeRepository = new RecipeRepository();

                // Disposing the zip stream at the end of this block completes the archive, so the
                // count is returned only after the archive has been fully written.
                using (ZipOutputStream zipStream = new ZipOutputStream(outputStream))
                {
                    // The page is the first entry, and its text must be fully written before any
                    // photo entry is opened.
                    ZipEntry indexEntry = new ZipEntry("recipes.html");
                    zipStream.PutNextEntry(indexEntry);

                    // The writer is never disposed; its buffer is flushed explicitly below before
                    // the next PutNextEntry, otherwise buffered page text would land inside the
                    // first photo entry.
                    StreamWriter indexWriter = new StreamWriter(zipStream);
                    indexWriter.WriteLine("<!DOCTYPE html>");
                    indexWriter.WriteLine("<html>");
                    indexWriter.WriteLine("<head>");
                    indexWriter.WriteLine(Style);
                    indexWriter.WriteLine("</head>");
                    indexWriter.WriteLine("<body>");
                    foreach (Recipe r in recipes)
                    {
                        // Cancellation is checked before each recipe; throwing here leaves a
                        // partly written archive in outputStream.
                        cancellationToken.ThrowIfCancellationRequested();
                        // The copy loaded by id, not the object passed in, supplies the content
                        // written to the page.
                        Recipe fullRecipe = recipeRepository.GetById(r.Id);
                        indexWriter.WriteLine(GetHtmlDescriptionForExport(fullRecipe));
                        recipeCount++;

                        // Fires at recipe counts 100, 200, 300 and so on.
                        if (recipeCount % 100 == 0)
                        {
                            // Garbage collect to free up some memory.
                            GC.Collect();
                        }
                    }
                    indexWriter.WriteLine("</body>");
                    indexWriter.WriteLine("</html>");
                    indexWriter.Flush();

                    // Second pass: every recipe is loaded again by id, so each recipe is read from
                    // the repository twice during one export.
                    foreach (Recipe r in recipes)
                    {
                        Recipe fullRecipe = recipeRepository.GetById(r.Id);
                        // Index i matches the index used for the same photo in the page markup, so
                        // Photos[0] becomes images/<id>_0.jpg.
                        for (int i = 0; i < fullRecipe.Photos.Count; i++)
                        {
                            // CleanName normalises the path for the zip format; a name such as
                            // images/12_0.jpg passes through unchanged and so matches the src in
                            // the page.
                            ZipEntry photoEntry = new ZipEntry(ZipEntry.CleanName(PhotoFilename(fullRecipe, i)));
                            zipStream.PutNextEntry(photoEntry);
                            zipStream.Write(fullRecipe.Photos[i], 0, fullRecipe.Photos[i].Length);
                        }
                        // Checked after each recipe's photos are written, so cancellation takes
                        // effect between recipes, never partway through one.
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }

                return recipeCount;
            }
            finally
            {
                SyncManager.Instance.EnableSync();
            }
        }
        /// <summary>
        /// Produces an XML Schema duration: 90 gives "PT1H30M" and 0 gives "PT0S", written into the
        /// prepTime and cookTime meta tags.
        /// </summary>
        public static string MinutesToXmlTime(int minutes)
        {
            return XmlConvert.ToString(TimeSpan.FromMinutes(minutes));
        }

        /// <summary>
        /// Builds the markup for one recipe: a table with photo, title, courses, categories,
        /// collections, source, yield and times, then ingredients, directions, notes, optional
        /// nutrition and a photo gallery. User text is HTML-encoded, while ingredient, direction
        /// and note lines are inserted as their HtmlFormattedValue; meta tags with itemprop carry
        /// raw values beside the visible text.
        /// </summary>
        public string GetHtmlDescriptionForExport(Recipe recipe)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.AppendLine("    <div class=\"recipe-details\">");
            // The numeric id is concatenated directly; it links this block to its image files,
            // whose names also start with the id.
            builder.AppendLine("        <meta content=\"" + recipe.Id + "\" itemprop=\"recipeId\">");
            builder.AppendLine("        <meta content=\"" + System.Net.WebUtility.HtmlEncode(recipe.ShareId ?? String.Empty) + "\" itemprop=\"recipeShareId\">");
            // One meta tag per linked id, so an empty list writes none and duplicates are written
            // once each.
            foreach (string linkedRecipeId in recipe.LinkedRecipeIds)
            {
                builder.AppendLine("        <meta content=\"" + System.Net.WebUtility.HtmlEncode(linkedRecipeId) + "\" itemprop=\"recipeLinkedRecipeId\">");
            }
            // A bool is written through its ToString, giving "True" or "False".
            builder.AppendLine("        <meta content=\"" + recipe.IsFavourite + "\" itemprop=\"recipeIsFavourite\">");
            builder.AppendLine("        <meta content=\"" + recipe.Rating + "\" itemprop=\"recipeRating\">");
            builder.AppendLine("        <table>");
            builder.AppendLine("            <tr>");
            // The large photo cell appears only when recipe.Photo is set and always points at
            // index 0, which the export loop writes from Photos[0].
            if (recipe.Photo != null)
            {
                builder.AppendLine("                <td>");
                builder.AppendLine("                    <img src=\"" + PhotoFilename(recipe, 0) +  "\" class=\"recipe-photo\"/>");
                builder.AppendLine("                </td>");
            }
            builder.AppendLine("                <td style=\"vertical-align:top\">");
            builder.AppendLine("                    <h2 itemprop=\"name\">" + System.Net.WebUtility.HtmlEncode(recipe.Title) + "</h2>");
            builder.AppendLine("                    <div>");
            // The first course goes in the itemprop span and the rest in a plain span; courses
            // Main, Side, Dessert render as "Main" then ", Side, Dessert". An empty list gives an
            // empty span and no second span.
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Courses) + ": <span itemprop=\"recipeCourse\">" + System.Net.WebUtility.HtmlEncode(recipe.Courses.FirstOrDefault() ?? String.Empty) + "</span>" + ((recipe.Courses.Count() > 1) ? ("<span>" + ", " + System.Net.WebUtility.HtmlEncode(String.Join(", ", recipe.Courses.Skip(1))) + "</span>") : String.Empty));
            // The extra courses are repeated as meta tags so each one carries the recipeCourse
            // property, not only the first.
            foreach (string course in recipe.Courses.Skip(1))
            {
                builder.AppendLine("                        <meta content=\"" + System.Net.WebUtility.HtmlEncode(course) + "\" itemprop=\"recipeCourse\">");
            }
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Categories) + ": <span>" + System.Net.WebUtility.HtmlEncode(recipe.CategoriesList) + "</span>");
            // The visible span shows the joined CategoriesList, while each category also gets its
            // own meta tag for import.
            foreach (string category in recipe.Categories)
            {
                builder.AppendLine("                        <meta content=\"" + System.Net.WebUtility.HtmlEncode(category) + "\" itemprop=\"recipeCategory\">");
            }
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Collections) + ": <span>" + System.Net.WebUtility.HtmlEncode(recipe.CollectionsList) + "</span>");
            foreach (string collection in recipe.Collections)
            {
                builder.AppendLine("                        <meta content=\"" + System.Net.WebUtility.HtmlEncode(collection) + "\" itemprop=\"recipeCollection\">");
            }
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            // Only a source that passes the HTTP URL check becomes a link; anything else,
            // including plain text, is shown as encoded text.
            if (Utils.IsValidHttpUrl(recipe.Source))
            {
                builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Source) + ": <span itemprop=\"recipeSource\"><a href=\"" + System.Net.WebUtility.HtmlEncode(recipe.Source) + "\">" + System.Net.WebUtility.HtmlEncode(recipe.Source) + "</a></span>");
            }
            else
            {
                builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Source) + ": <span itemprop=\"recipeSource\">" + System.Net.WebUtility.HtmlEncode(recipe.Source) + "</span>");
            }
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Serving_size) + ": <span itemprop=\"recipeYield\">" + System.Net.WebUtility.HtmlEncode(recipe.ServingSize) + "</span>");
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            // The visible time uses the app's display format, while the meta tag below holds the
            // same minutes as an XML duration.
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Preparation_time) + ": <span>" + Formatting.FormatTime(recipe.PreparationTime) + "</span>");
            builder.AppendLine("                        <meta content=\"" + MinutesToXmlTime(recipe.PreparationTime) + "\" itemprop=\"prepTime\">");
            builder.AppendLine("                    </div>");
            builder.AppendLine("                    <div>");
            builder.AppendLine("                        " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Cooking_time) + ": <span>" + Formatting.FormatTime(recipe.CookingTime) + "</span>");
            builder.AppendLine("                        <meta content=\"" + MinutesToXmlTime(recipe.CookingTime) + "\" itemprop=\"cookTime\">");
            builder.AppendLine("                    </div>");
            builder.AppendLine("                </td>");
            builder.AppendLine("            </tr>");
            builder.AppendLine("            <tr>");
            builder.AppendLine("                <td style=\"vertical-align:top;width:250px\">");
            builder.AppendLine("                    <h3>" + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Ingredients) + "</h3>");
            builder.AppendLine("                    <div class=\"recipe-ingredients\" itemprop=\"recipeIngredients\">");
            // The ingredients div is written even when there are no ingredients, leaving an empty
            // container in the page.
            if (!string.IsNullOrEmpty(recipe.Ingredients))
            {
                foreach (Interface.DataModel.AttributedString line in recipe.IngredientsAsLines)
                {
                    builder.AppendLine("                        <p>" + line.HtmlFormattedValue + "</p>");
                }
            }
            builder.AppendLine("</div>");
            builder.AppendLine("                </td>");
            builder.AppendLine("                <td style=\"vertical-align:top\">");
            builder.AppendLine("                    <h3>" + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Directions) + "</h3>");
            builder.AppendLine("                    <div itemprop=\"recipeDirections\">");
            if (!string.IsNullOrEmpty(recipe.Directions))
            {
                foreach (Interface.DataModel.AttributedString line in recipe.DirectionsAsLines)
                {
                    builder.AppendLine("                        <p>" + line.HtmlFormattedValue + "</p>");
                }
            }
            builder.AppendLine("</div>");
            builder.AppendLine("                </td>");
            builder.AppendLine("            </tr>");
            builder.AppendLine("        </table>");
            // The heading appears only when there are notes, but the notes div below is always
            // written.
            if (!string.IsNullOrEmpty(recipe.Notes))
            {
                builder.AppendLine("        <h3>" + AppResources.Recipe_Notes + "</h3>");
            }
            builder.AppendLine("        <div class=\"recipe-notes\" itemprop=\"recipeNotes\">");
            if (!string.IsNullOrEmpty(recipe.Notes))
            {
                foreach (Interface.DataModel.AttributedString line in recipe.NotesAsLines)
                {
                    builder.AppendLine("                        <p>" + line.HtmlFormattedValue + "</p>");
                }
            }
            builder.AppendLine("</div>");

            // HasNutrition gates the whole section; within it, each nutrient row is written only
            // when its own value is present.
            if (recipe.HasNutrition)
            {
                builder.AppendLine("        <h3>" + AppResources.Recipe_Nutrition + "</h3>");
                builder.AppendLine("        <div>");
                builder.AppendLine("            " + System.Net.WebUtility.HtmlEncode(AppResources.Recipe_Amount_per_serving));
                builder.AppendLine("        </div>");
                if (!string.IsNullOrEmpty(recipe.NutServingSize))
                {
                    builder.AppendLine("        <div>");
                    builder.AppendLine("            " + System.Net.WebUtility.HtmlEncode(NutritionFormat.Instance.ServingSizeWithLabel(recipe.NutServingSize)));
                    builder.AppendLine("            <meta content=\"" + System.Net.WebUtility.HtmlEncode(recipe.NutServingSize) + "\" itemprop=\"recipeNutServingSize\">");
                    builder.AppendLine("        </div>");
                }
                // Each call passes the raw value for the meta tag and a formatted, labelled line
                // for display; a null value drops the row entirely.
                AddNutritionValueLine(builder, recipe.NutCalories, NutritionFormat.Instance.CaloriesFormattedValueWithLabelAndUnit(recipe.NutCalories), "recipeNutCalories");
                AddNutritionValueLine(builder, recipe.NutTotalFat, NutritionFormat.Instance.TotalFatFormattedValueWithLabelAndUnit(recipe.NutTotalFat), "recipeNutTotalFat");
                AddNutritionValueLine(builder, recipe.NutSaturatedFat, NutritionFormat.Instance.SaturatedFatFormattedValueWithLabelAndUnit(recipe.NutSaturatedFat), "recipeNutSaturatedFat");
                AddNutritionValueLine(builder, recipe.NutCholesterol, NutritionFormat.Instance.CholesterolFormattedValueWithLabelAndUnit(recipe.NutCholesterol), "recipeNutCholesterol");
                AddNutritionValueLine(builder, recipe.NutSodium, NutritionFormat.Instance.SodiumFormattedValueWithLabelAndUnit(recipe.NutSodium), "recipeNutSodium");
                AddNutritionValueLine(builder, recipe.NutTotalCarbohydrate, NutritionFormat.Instance.TotalCarbohydrateFormattedValueWithLabelAndUnit(recipe.NutTotalCarbohydrate), "recipeNutTotalCarbohydrate");
                AddNutritionValueLine(builder, recipe.NutDietaryFiber, NutritionFormat.Instance.DietaryFiberFormattedValueWithLabelAndUnit(recipe.NutDietaryFiber), "recipeNutDietaryFiber");
                AddNutritionValueLine(builder, recipe.NutSugars, NutritionFormat.Instance.SugarsFormattedValueWithLabelAndUnit(recipe.NutSugars), "recipeNutSugars");
                AddNutritionValueLine(builder, recipe.NutProtein, NutritionFormat.Instance.ProteinFormattedValueWithLabelAndUnit(recipe.NutProtein), "recipeNutProtein");
            }

            // The Photos heading is written even for a recipe with no photos.
            builder.AppendLine("        <h3>" + AppResources.Recipe_Photos + "</h3>");
            for (int i = 0; i < recipe.Photos.Count(); i++)
            {
                // Gallery images are numbered from 0 with itemprop photo0, photo1 and so on, and
                // their src values match the entry names written in the export loop.
                builder.AppendLine(string.Format("        <div class=\"recipe-photos-div\"><img src=\"{0}\" class=\"recipe-photos\" itemprop=photo{1} /></div>", PhotoFilename(recipe, i), i));
            }
            builder.AppendLine("        <hr />");
            builder.AppendLine("    </div>");

            return builder.ToString();
        }

        /// <summary>
        /// Writes nothing when value is null, so absent nutrients leave no row; otherwise it writes
        /// an encoded display line and a meta tag named by propertyName.
        /// </summary>
        private void AddNutritionValueLine(System.Text.StringBuilder s, double? value, string nutritionLine, string propertyName)
        {
            if (value.HasValue)
            {
                s.AppendLine("        <div>");
                s.AppendLine("            " + System.Net.WebUtility.HtmlEncode(nutritionLine));
                // Save the number in a culture-neutral format for later imports.
                s.AppendLine("            <meta content=\"" + NutritionFormat.FormatNutritionValueInvariantCulture(value) + "\" itemprop=\"" + propertyName + "\">");
                s.AppendLine("        </div>");
            }
        }

        /// <summary>
        /// Recipe 12, index 1 gives "images/12_1.jpg"; the extension is always .jpg whatever the
        /// bytes are, and the export loop and the page markup both use this method, so changing it
        /// changes both together.
        /// </summary>
        private string PhotoFilename(Recipe recipe, int photoIndex)
        {
            return string.Format("images/{0}_{1}.jpg", recipe.Id, photoIndex);
        }

        /// <summary>
        /// CSS placed in the page head; its class names match those used in
        /// GetHtmlDescriptionForExport, so renaming a class there requires changing it here too.
        /// </summary>
        private string Style
        {
            get
            {
                return "<style type=\"text/css\">\r\n        html {}\r\n        body {font-family: sans-serif; font-size: 14px; line-height:1.4; color: #333; background-color: #fff}\r\n        h2, h3 {font-weight: 500; line-height: 1.1; margin-top: 20px; margin-bottom: 10px}\r\n        h2 {font-size: 24px}\r\n        h3 {font-size: 14px}\r\n        .recipe-details h2 {color: #d24400}\r\n        .recipe-details h3 {color: #d24400}\r\n        .recipe-ingredients p {margin: 0}\r\n        .recipe-notes p {margin: 0}\r\n        .recipe-photo {width: 250px; height: 250px; margin-top: 20px; object-fit: cover}\r\n        .recipe-photos-div {width: 125px; height: 125px; margin-right: 5px; margin-bottom: 5px; display: inline-block}\r\n        .recipe-photos {width: 100%; height: 100%; object-fit: contain}\r\n    </style>";
            }
        }
    }
}
