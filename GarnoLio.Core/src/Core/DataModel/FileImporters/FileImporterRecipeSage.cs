/*
 * Imports recipes from a RecipeSage JSON export, which is an array of recipe objects.
 * ImportFromFileStream deserializes the whole text with Newtonsoft.Json, drops entries without a
 * name, and maps each remaining one through RecipeSageRecipe.ConvertToRecipe. That conversion may
 * download the first image. The nested classes mirror the JSON shape for deserialization.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using Newtonsoft.Json;
    using GarnoLio.Core.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using CommonUtil = GarnoLio.Core.Common.Utils;

    public class FileImporterRecipeSage
    {
        public static string FileNameDescription { get { return FileImporter.FileNameDescription("RecipeSage", FileExtensions); } }

        public static List<string> FileExtensions
        {
            get
            {
                return new List<string> { ".json" };
            }
        }

        /// <summary>
        /// The text is read and parsed before the reader is disposed. Where and Select are
        /// deferred, so conversion and any photo download run only as the caller enumerates the
        /// result.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            using (var reader = new StreamReader(fileStream))
            {
                return JsonConvert.DeserializeObject<RecipeSageRecipe[]>(reader.ReadToEnd())
                    .WithCancellation(cancellationToken).Where(r => !string.IsNullOrEmpty(r.name)).Select(r => r.ConvertToRecipe(loadPhotos));
            }
        }

        public class RecipeSageRecipe
        {
            public string context { get; set; }
            public string type { get; set; }
            public DateTime datePublished { get; set; }
            public string description { get; set; }
            public string[] image { get; set; }
            public string name { get; set; }
            public string prepTime { get; set; }
            public string[] recipeIngredient { get; set; }
            public Recipeinstruction[] recipeInstructions { get; set; }
            public string recipeYield { get; set; }
            public string totalTime { get; set; }
            public string[] recipeCategory { get; set; }
            public string creditText { get; set; }
            public string isBasedOn { get; set; }
            public Comment[] comment { get; set; }

            public Recipe ConvertToRecipe(bool loadPhotos)
            {
                var recipe = new Recipe();
                recipe.Title = this.name;
                recipe.Categories = this.recipeCategory.ToList();
                recipe.ServingSize = this.recipeYield;
                recipe.Ingredients = string.Join(Environment.NewLine, this.recipeIngredient);
                // Ingredients and instruction texts go one per line. Comments become notes, with
                // blank comment texts skipped.
                recipe.Directions = string.Join(Environment.NewLine, this.recipeInstructions.Select(i => i.text));
                recipe.Notes = string.Join(Environment.NewLine, this.comment.Select(c => c.text).Where(c => !string.IsNullOrWhiteSpace(c)));
                // isBasedOn is used when it has non-blank text; otherwise creditText is used.
                recipe.Source = !string.IsNullOrWhiteSpace(this.isBasedOn) ? this.isBasedOn : this.creditText;

                recipe.PreparationTime = CommonUtil.ParseXMLDuration(prepTime);

                // Cooking time is what remains of the total after preparation, and it is set only
                // when the total is larger. For example, a total of 60 with preparation 15 gives
                // 45, while a total at or below preparation leaves CookingTime unset.
                var totalTime = CommonUtil.ParseXMLDuration(this.totalTime);
                if (totalTime > recipe.PreparationTime)
                {
                    recipe.CookingTime = totalTime - recipe.PreparationTime;
                }

                if (loadPhotos)
                {
                    // Only the first image URL is used, and nothing is fetched when photos were
                    // not requested.
                    GetPhoto(recipe, this.image.FirstOrDefault());
                }

                FileImporter.CleanRecipeProperties(recipe);

                return recipe;
            }

            private static void GetPhoto(Recipe recipe, string imageUrl)
            {
                if (!string.IsNullOrEmpty(imageUrl))
                {
                    var photo = GetPhoto(imageUrl);

                    if (photo != null)
                    {
                        recipe.AddPhoto(photo);
                    }
                }
            }

            /// <summary>
            /// Download or conversion errors are swallowed and return null, so the recipe is still
            /// imported without a photo.
            /// </summary>
            private static byte[] GetPhoto(string imageUrl)
            {
                try
                {
                    return FileImporter.ConvertPhotoFromUrlSyncOrAsync(imageUrl);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public class Recipeinstruction
        {
            public string type { get; set; }
            public string text { get; set; }
        }

        public class Comment
        {
            public string type { get; set; }
            public string name { get; set; }
            public string text { get; set; }
        }
    }
}
