/*
 * Reads a zip archive of delimited table files, turns each table into a list of row objects, and
 * joins them by id to build one Recipe per row of the recipe table. ParseFile splits each table
 * into records and columns and creates the row type by reflection. Each row class then maps its
 * columns by position. Because the method is an iterator, the archive is opened only when
 * enumeration starts and stays open until it ends, so photos can still be read from it for each
 * recipe. Cancellation is checked before each recipe is built.
 */
using HtmlAgilityPack;
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel.FileImporters
{
    public class FileImporterCookn
    {
        #region File Importer Methods

        /// <summary>
        /// Built from the display name and the extension list below.
        /// </summary>
        public static string FileNameDescription { get { return FileImporter.FileNameDescription("Cook'n", FileExtensions); } }

        /// <summary>
        /// Returns a new list on each access, so a caller that changes it does not affect later
        /// callers.
        /// </summary>
        public static List<string> FileExtensions { get { return new List<string> { ".dvo" }; } }

        /// <summary>
        /// Nothing runs until the result is enumerated. The caller's stream must stay readable for
        /// the whole enumeration, since entries are read from it for every yielded recipe.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(
            string filename,
            Stream fileStream,
            Func<string, Task<MemoryStream>> GetFile,
            bool loadPhotos,
            CancellationToken cancellationToken)
        {
            List<CooknFood> cooknFood;
            List<CooknUnit> cooknUnit;
            List<CooknRecipeDesc> cooknRecipesDesc;
            List<CooknMedia> cooknMedia;

            using (var zf = new ZipFile(fileStream))
            {
                // All seven tables are read fully into memory before the loop, because every
                // recipe joins against them. Row objects are built with positional indexes, so a
                // row with fewer columns than its class reads throws.
                var cooknRecipes = ParseFile<CooknRecipe>(zf, "temp_recipe.dsv");
                cooknRecipesDesc = ParseFile<CooknRecipeDesc>(zf, "temp_recipe_desc.dsv");
                var cooknIngredients = ParseFile<CooknIngredient>(zf, "temp_ingredient.dsv");
                cooknFood = ParseFile<CooknFood>(zf, "temp_food.dsv");
                cooknUnit = ParseFile<CooknUnit>(zf, "temp_unit.dsv");
                var cooknChapter = ParseFile<CooknChapter>(zf, "temp_chapter.dsv");
                cooknMedia = ParseFile<CooknMedia>(zf, "temp_media.dsv");

                // Each join is a linear scan of a table, so the work grows with recipes times
                // rows.
                foreach (var cooknRecipe in cooknRecipes)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    // Title comes from the first description row with the same id. Ingredients are
                    // the rows whose ParentId matches, sorted by DisplayOrder, one per line.
                    // Courses always holds one entry, which is null when no chapter matches the
                    // description's Parent. ServingSize uses Yield unless it is blank. Notes joins
                    // every matching description with a blank line between; with DisplayOrder 2
                    // and 1, the order-1 text comes first.
                    var recipe = new Recipe()
                    {
                        Title = cooknRecipesDesc.FirstOrDefault(r => r.Id == cooknRecipe.Id)?.Title,
                        Ingredients = ConvertCharacters(string.Join(
                            Environment.NewLine,
                            cooknIngredients.Where(i => i.ParentId == cooknRecipe.Id)
                                .OrderBy(i => i.DisplayOrder)
                                .Select(i => GetIngredient(i, cooknFood, cooknUnit)))),
                        Directions = ConvertCharacters(cooknRecipe.Instructions.Trim('\n')),
                        Courses = new List<string> 
                        {
                            cooknChapter
                                .Where(c => c.Id == cooknRecipesDesc.FirstOrDefault(r => r.Id == cooknRecipe.Id)?.Parent)
                                .Select(c => c.Title)
                                .FirstOrDefault()
                        },
                        Categories = new List<string>(),
                        PreparationTime = cooknRecipe.PrepTime,
                        CookingTime = cooknRecipe.CookTime,
                        Source = string.Empty,
                        ServingSize = !string.IsNullOrWhiteSpace(cooknRecipe.Yield) ? cooknRecipe.Yield : cooknRecipe.Serves,
                        Rating = 0,
                        Notes = ConvertCharacters(string.Join(
                                                    Environment.NewLine + Environment.NewLine,
                                                    cooknRecipesDesc.Where(r => r.Id == cooknRecipe.Id)
                                                                .OrderBy(r => r.DisplayOrder)
                                                                .Select(r => r.Description)))
                    };

                    // The photo comes back as a byte array. It is null when the recipe has no
                    // media row or when reading or scaling failed.
                    var photo = FileImporter.RunSyncOrAsyncForImport<byte[]>( () =>
                    {
                        return ConvertPhoto(recipe, zf, cooknRecipe.Id, cooknMedia);
                    });

                    if (photo != null)
                    {
                        recipe.AddPhoto(photo);
                    }

                    // Cleaning runs after the photo is added, so it sees the finished recipe.
                    FileImporter.CleanRecipeProperties(recipe);

                    // The yield sits inside the using block, which keeps the zip open between
                    // recipes.
                    yield return recipe;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The text is split on the record marker with empty pieces dropped, and the first
        /// remaining record is skipped. Each record is split on the column separator with empty
        /// pieces kept, so column positions hold, and the "[null]" token becomes an empty string.
        /// For example, records "H" and "a||||[null]" give one row with columns "a" and "". T must
        /// have a constructor that takes a single string[].
        /// </summary>
        private static List<T> ParseFile<T>(ZipFile zf, string filename)
        {
            var ze = zf.GetEntry(filename);
            using (var sr = new StreamReader(zf.GetInputStream(ze)))
            {
                return sr.ReadToEnd().Split(new string[] { "!@#%^&*()" }, StringSplitOptions.RemoveEmptyEntries).Skip(1)
                            .Select(l => (T)Activator.CreateInstance(typeof(T), new object[] { l.Split(new string[] { "||||" }, StringSplitOptions.None).Select(s => s == "[null]" ? string.Empty : s).ToArray() }))
                            .ToList();
            }
        }

        /// <summary>
        /// Builds one line in the order quantity, unit, pre-qualifier, food, post-qualifier. For
        /// example, quantity string "2", AmountQty 2, unit plural "cups", food plural "carrots" and
        /// post-qualifier ", diced" give "2 cups carrots, diced". The food name gets no trailing
        /// space, so the post-qualifier follows it directly.
        /// </summary>
        private static string GetIngredient(CooknIngredient i, List<CooknFood> cooknFood, List<CooknUnit> cooknUnit)
        {
            var sb = new StringBuilder();

            // A quantity string of "0" is left out, the same as an empty one.
            if (!string.IsNullOrEmpty(i.AmountQtyString) && i.AmountQtyString != "0")
            {
                sb.Append(i.AmountQtyString + " ");
            }

            if (!string.IsNullOrEmpty(i.AmountUnit))
            {
                // A unit id with no matching unit row adds nothing.
                var unit = cooknUnit.FirstOrDefault(u => u.Id == i.AmountUnit);
                if (unit != null)
                {
                    // The singular name is used when AmountQty is 1 or less, so 0.5 gives "cup".
                    // Unlike the food name below, an empty plural is not replaced.
                    sb.Append((i.AmountQty <= 1 ? unit.Name : unit.PluralName) + " ");
                }
            }

            if (!string.IsNullOrEmpty(i.PreQualifier))
            {
                sb.Append(i.PreQualifier + " ");
            }

            if (!string.IsNullOrEmpty(i.IngredientFoodId))
            {
                var food = cooknFood.FirstOrDefault(f => f.Id == i.IngredientFoodId);
                if (food != null)
                {
                    // Falls back to the singular name when the food has no plural.
                    sb.Append((i.AmountQty <= 1 || string.IsNullOrEmpty(food.PluralName) ? food.Name : food.PluralName));
                }
            }

            if (!string.IsNullOrEmpty(i.PostQualifier))
            {
                sb.Append(i.PostQualifier);
            }

            // Removes the space left after the last part written, so an ingredient with only a
            // quantity "2" becomes "2".
            return sb.ToString().TrimEnd(' ');
        }

        /// <summary>
        /// Null becomes an empty string, so callers always get a string back.
        /// </summary>
        private static string ConvertCharacters(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Swaps every 'Â' character for a degree sign; no other characters are changed.
            return value
                .Replace('Â', '°');
        }

        /// <summary>
        /// Takes the first media row whose EntityId is the recipe id. That row's Id is used as the
        /// zip entry name, and the image is scaled by ImageUtils with 720 as the size argument.
        /// </summary>
        private static async Task<byte[]> ConvertPhoto(Recipe recipe, ZipFile zf, string id, List<CooknMedia> cooknMedia)
        {
            var media = cooknMedia.FirstOrDefault(m => m.EntityId == id);

            if (media != null)
            {
                try
                {
                    var entry = zf.GetEntry(media.Id);
                    var inputStream = zf.GetInputStream(entry);
                    // Copies the entry into memory so the scaler gets a stream it can seek. The
                    // Seek rewinds it, because CopyTo leaves the position at the end.
                    var memory = new MemoryStream();
                    inputStream.CopyTo(memory);
                    memory.Seek(0, SeekOrigin.Begin);
                    return await ServiceLocator.ImageUtils.GetScaledImageFromStream(memory, 720);
                }
                catch (Exception)
                {
                    return null;
                }
            }

            return null;
        }

        #endregion

        #region Helper Classes

        /// <summary>
        /// One row of the recipe table, with columns mapped by position.
        /// </summary>
        private class CooknRecipe
        {
            public string Id { get; set; }
            public string Instructions { get; set; }

            public string Serves { get; set; }
            public string Yield { get; set; }
            public string Rank { get; set; }

            public int CookTime { get; set; }
            public string CookTime_String { get; set; }
            public int PrepTime { get; set; }
            public string PrepTime_String { get; set; }

            /// <summary>
            /// An empty time column, including one that was "[null]", is read as 0.
            /// </summary>
            public CooknRecipe(string[] columns)
            {
                Id = columns[0];
                Instructions = columns[1];
                Serves = columns[2];
                Yield = columns[3];
                Rank = columns[4];
                // A time column that is not empty but not a number makes Convert.ToInt32 throw,
                // which ends the enumeration.
                CookTime = string.IsNullOrEmpty(columns[5]) ? 0 : Convert.ToInt32(columns[5]);
                CookTime_String = columns[6];
                PrepTime = string.IsNullOrEmpty(columns[7]) ? 0 : Convert.ToInt32(columns[7]);
                PrepTime_String = columns[8];
            }
        }

        /// <summary>
        /// One description row. Several rows may share a recipe Id and are ordered by DisplayOrder,
        /// which is parsed as a double through Utils.ConvertDouble.
        /// </summary>
        private class CooknRecipeDesc
        {
            public string Id { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public string Parent { get; set; }
            public double DisplayOrder { get; set; }
            public string Type { get; set; }
            public string ThemeId { get; set; }

            public CooknRecipeDesc(string[] columns)
            {
                Id = columns[0];
                Title = columns[1];
                Description = columns[2];
                Parent = columns[3];
                DisplayOrder = GarnoLio.Core.Common.Utils.ConvertDouble(columns[4]);
                Type = columns[5];
                ThemeId = columns[6];
            }
        }

        /// <summary>
        /// One ingredient row, linked to its recipe by ParentId and to its food and unit by id.
        /// </summary>
        private class CooknIngredient
        {
            public string Id { get; set; }
            public double AmountQty { get; set; }
            public string AmountQtyString { get; set; }
            public string AmountUnit { get; set; }
            public string PreQualifier { get; set; }
            public string PostQualifier { get; set; }
            public string IngredientFoodId { get; set; }
            public string IngredientRecipeId { get; set; }
            public string BrandId { get; set; }
            public int DisplayOrder { get; set; }
            public string ParentId { get; set; }

            public CooknIngredient(string[] columns)
            {
                Id = columns[0];
                AmountQty = GarnoLio.Core.Common.Utils.ConvertDouble(columns[1]);
                AmountQtyString = columns[2];
                AmountUnit = columns[3];
                PreQualifier = columns[4];
                PostQualifier = columns[5];
                IngredientFoodId = columns[6];
                IngredientRecipeId = columns[7];
                BrandId = columns[8];
                // Convert.ToInt32 throws on an empty string, so a blank order column stops the
                // import.
                DisplayOrder = Convert.ToInt32(columns[9]);
                ParentId = columns[10];
            }
        }

        /// <summary>
        /// One food row; Name and PluralName supply the ingredient text.
        /// </summary>
        private class CooknFood
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string PluralName { get; set; }
            public string Frequency { get; set; }
            public string Interchangeable { get; set; }
            public string DefaultBrand { get; set; }

            public CooknFood(string[] columns)
            {
                Id = columns[0];
                Name = columns[1];
                PluralName = columns[2];
                Frequency = columns[3];
                Interchangeable = columns[4];
                DefaultBrand = columns[5];
            }
        }

        /// <summary>
        /// One unit row; only Id, Name and PluralName are read by GetIngredient.
        /// </summary>
        private class CooknUnit
        {
            public string Id { get; set; }
            public string Measure { get; set; }
            public string Frequency { get; set; }
            public string ConversionQtyString { get; set; }
            public string Name { get; set; }
            public string PluralName { get; set; }
            public string Abbreviation { get; set; }
            public string UnitType { get; set; }
            public string Adjust { get; set; }
            public string ConversionUnit { get; set; }

            public CooknUnit(string[] columns)
            {
                Id = columns[0];
                Measure = columns[1];
                Frequency = columns[2];
                ConversionQtyString = columns[3];
                Name = columns[4];
                PluralName = columns[5];
                Abbreviation = columns[6];
                UnitType = columns[7];
                Adjust = columns[8];
                ConversionUnit = columns[9];
            }
        }

        /// <summary>
        /// One chapter row. Its Title becomes the recipe's course when its Id equals a
        /// description's Parent. DisplayOrder is kept as text here, unlike in the description rows.
        /// </summary>
        private class CooknChapter
        {
            public string Id { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public string Parent { get; set; }
            public string DisplayOrder { get; set; }
            public string Type { get; set; }
            public string ThemeId { get; set; }

            public CooknChapter(string[] columns)
            {
                Id = columns[0];
                Title = columns[1];
                Description = columns[2];
                Parent = columns[3];
                DisplayOrder = columns[4];
                Type = columns[5];
                ThemeId = columns[6];
            }
        }

        /// <summary>
        /// One media row. Its Id is the zip entry name and its EntityId is the recipe id it belongs
        /// to.
        /// </summary>
        private class CooknMedia
        {
            public string Id { get; set; }
            public string EntityId { get; set; }
            public string EntityType { get; set; }
            public string MediaType { get; set; }
            public string MediaContentType { get; set; }

            public CooknMedia(string[] columns)
            {
                Id = columns[0];
                EntityId = columns[1];
                EntityType = columns[2];
                // Unlike the other row classes, a row with only three columns is accepted, and the
                // missing columns become empty strings.
                MediaType = columns.Length > 3 ? columns[3] : string.Empty;
                MediaContentType = columns.Length > 4 ? columns[4] : string.Empty;
            }
        }

        #endregion
    }
}
