/*
 * Imports recipes from a Recipe Pad backup, which is a zip archive holding an SQLite database.
 * ImportFromFileStream copies each RPRecipes.sqlite entry to a temporary file and opens it through
 * the connection factory. It then loads every mapped table into memory and joins those lists per
 * recipe with LINQ to fill a Recipe. The nested classes give the table mapping for those loads,
 * GetIngredient formats one ingredient row, and ConvertPhoto rescales a stored photo. The
 * temporary database is deleted after each entry, whether or not the import succeeded.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using ICSharpCode.SharpZipLib.Zip;
    using Sqlite.Core;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public class FileImporterRecipePad
    {
        public static string FileNameDescription { get { return FileImporter.FileNameDescription("Recipe Pad", FileExtensions); } }

        public static List<string> FileExtensions
        {
            get
            {
                return new List<string> { ".rpbackup" };
            }
        }

        /// <summary>
        /// The same fixed name is used both to create and to delete the temporary copy, so each
        /// database entry writes and then removes one file.
        /// </summary>
        private static string TempImportDbFilename = "TempImportDbFile.tmp";

        /// <summary>
        /// The whole list is built before returning, so the zip file and the SQLite connection are
        /// disposed before the caller sees any recipe. Cancellation is checked once per recipe, and
        /// the temporary file is still deleted when it throws.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var recipes = new List<Recipe>();

            using (ZipFile zipFile = new ZipFile(fileStream))
            {
                foreach (ZipEntry zipEntry in zipFile)
                {
                    // The database is matched by file name alone, ignoring folders inside the
                    // archive and letter case. An archive without such an entry yields an empty
                    // list, and several matching entries are imported one after another.
                    if (zipEntry.IsFile && Path.GetFileName(zipEntry.Name).Equals("RPRecipes.sqlite", StringComparison.OrdinalIgnoreCase))
                    {
                        var zs = zipFile.GetInputStream(zipEntry);
                        // The connection factory opens a file name rather than a stream, so the
                        // entry is written out first; the call returns the path of the written
                        // file.
                        string sqliteFile = FileImporter.RunSyncOrAsyncForImport<string>(() => ServiceLocator.DatabaseFileUtils.CreateTempFileFromStream(TempImportDbFilename, zs));

                        try
                        {
                            using (var conn = ServiceLocator.SQLiteConnectionFactory.Create(sqliteFile))
                            {
                                // Every table is read fully into a list up front, and the joins
                                // below scan these lists.
                                var dbRecipes = new List<RPRecipe>(conn.Table<RPRecipe>());
                                var dbGroupedIngredients = new List<GroupedIngredients>(conn.Table<GroupedIngredients>());
                                var dbIngredients = new List<Ingredients>(conn.Table<Ingredients>());
                                var dbProcedures = new List<Procedure>(conn.Table<Procedure>());
                                var dbRecipeTags = new List<RecipeTags>(conn.Table<RecipeTags>());
                                var dbTags = new List<Tags>(conn.Table<Tags>());
                                var dbPhotos = new List<Photos>(conn.Table<Photos>());

                                foreach (var dbRecipe in dbRecipes)
                                {
                                    cancellationToken.ThrowIfCancellationRequested();

                                    // Courses takes only the first tag: the Tags link row for this
                                    // recipe gives a tag key, which is looked up in RecipeTags,
                                    // and with no tag the list holds one null. Ingredients keep
                                    // the rows whose group belongs to this recipe, sorted by
                                    // ZINDEXORDER across all groups, one per line. Procedure steps
                                    // are joined in ZINDEXORDER with a blank line between them.
                                    // Any nonzero ZISFAVORITE counts as a favourite.
                                    var recipe = new Recipe
                                    {
                                        Title = dbRecipe.ZNAME,
                                        Courses = new List<string> { dbRecipeTags.FirstOrDefault(rt => rt.Z_PK == dbTags.FirstOrDefault(t => t.Z_8RECIPES == dbRecipe.Z_PK)?.Z_9TAGS)?.ZTAGNAME },
                                        Ingredients = string.Join(Environment.NewLine,
                                            dbIngredients.Where(i => dbGroupedIngredients.Any(gi => gi.ZRECIPE == dbRecipe.Z_PK &&
                                                gi.Z_PK == i.ZINGREDIENTGROUP)).Select(gi => dbIngredients.First(i => i.Z_PK == gi.Z_PK)).OrderBy(i => i.ZINDEXORDER)
                                            .Select(i => GetIngredient(i))),
                                        Directions = string.Join(Environment.NewLine + Environment.NewLine, dbProcedures.Where(p => p.ZRECIPE == dbRecipe.Z_PK).OrderBy(p => p.ZINDEXORDER).Select(p => p.ZINSTRUCTION)),
                                        Notes = dbRecipe.ZMYNOTES,
                                        ServingSize = dbRecipe.ZSERVINGS,
                                        Source = dbRecipe.ZRECIPESOURCEURL,
                                        Rating = dbRecipe.ZRATING,
                                        IsFavourite = dbRecipe.ZISFAVORITE != 0,
                                    };

                                    var recipePhoto = dbPhotos.FirstOrDefault(p => p.ZRECIPE == dbRecipe.Z_PK);
                                    if (recipePhoto != null && recipePhoto.ZPHOTO != null)
                                    {
                                        // The blob's first byte is dropped before decoding. A null
                                        // result leaves the recipe without a photo instead of
                                        // stopping the import.
                                        var bytes = FileImporter.RunSyncOrAsyncForImport<byte[]>(() => ConvertPhoto(recipePhoto.ZPHOTO.Skip(1).ToArray()));
                                        if (bytes != null)
                                        {
                                            recipe.AddPhoto(bytes);
                                        }
                                    }

                                    FileImporter.CleanRecipeProperties(recipe);
                                    recipes.Add(recipe);
                                }
                            }
                        }
                        finally
                        {
                            // Errors from deletion are swallowed so they cannot replace an
                            // exception from the import or fail a finished import.
                            try
                            {
                                ServiceLocator.DatabaseFileUtils.DeleteTempFile(TempImportDbFilename);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            return recipes;
        }

        /// <summary>
        /// Joins quantity, unit and ingredient text with single spaces, skipping null or empty
        /// parts. For quantity "2", an empty unit and ingredient "eggs", the result is "2 eggs".
        /// </summary>
        private static string GetIngredient(Ingredients i)
        {
            var sb = new StringBuilder();

            if (!String.IsNullOrEmpty(i.ZQUANTITY))
            {
                sb.Append(i.ZQUANTITY + " ");
            }

            if (!String.IsNullOrEmpty(i.ZUNIT))
            {
                sb.Append(i.ZUNIT + " ");
            }

            if (!String.IsNullOrEmpty(i.ZINGREDIENT))
            {
                sb.Append(i.ZINGREDIENT);
            }

            return sb.ToString().Trim();
        }

        /// <summary>
        /// Wraps the bytes in a stream and passes 720 as the size argument of
        /// GetScaledImageFromStream; any exception yields null.
        /// </summary>
        private static async Task<byte[]> ConvertPhoto(byte[] photo)
        {
            try
            {
                var ms = new MemoryStream(photo);
                return await ServiceLocator.ImageUtils.GetScaledImageFromStream(ms, 720);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// These classes are filled by conn.Table&lt;T&gt;() from the table named in each Table
        /// attribute. Keys are read as strings and compared with string equality in the joins.
        /// </summary>
        [Table("ZRPRECIPEMO")]
        public class RPRecipe
        {
            public string Z_PK { get; set; }
            public string ZNAME { get; set; }
            public int ZRATING { get; set; }
            public int ZISFAVORITE { get; set; }
            public string ZMYNOTES { get; set; }
            public string ZSERVINGS { get; set; }
            public string ZRECIPESOURCEURL { get; set; }
        }

        [Table("ZRPGROUPEDINGREDIENTSMO")]
        public class GroupedIngredients
        {
            public string Z_PK { get; set; }
            public string ZRECIPE { get; set; }
        }

        [Table("ZRPINGREDIENTMO")]
        public class Ingredients
        {
            public string Z_PK { get; set; }
            public int ZINDEXORDER { get; set; }
            public string ZINGREDIENTGROUP { get; set; }
            public string ZINGREDIENT { get; set; }
            public string ZQUANTITY { get; set; }
            public string ZUNIT { get; set; }
        }

        [Table("ZRPPROCEDUREMO")]
        public class Procedure
        {
            public string Z_PK { get; set; }
            public int ZINDEXORDER { get; set; }
            public string ZRECIPE { get; set; }
            public string ZINSTRUCTION { get; set; }
        }

        [Table("ZRPRECIPETAGMO")]
        public class RecipeTags
        {
            public string Z_PK { get; set; }
            public string ZTAGNAME { get; set; }
        }

        /// <summary>
        /// Link table pairing a recipe key (Z_8RECIPES) with a tag key (Z_9TAGS) that refers to
        /// RecipeTags.Z_PK.
        /// </summary>
        [Table("Z_8TAGS")]
        public class Tags
        {
            public string Z_8RECIPES { get; set; }
            public string Z_9TAGS { get; set; }
        }

        /// <summary>
        /// ZRECIPE matches RPRecipe.Z_PK. ZPHOTO holds the image blob and may be null, in which
        /// case no photo is added.
        /// </summary>
        [Table("ZRPPHOTOMO")]
        public class Photos
        {
            public string ZRECIPE { get; set; }
            public byte[] ZPHOTO { get; set; }
        }
    }
}
