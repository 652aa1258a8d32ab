/*
 * Each test builds an export file in memory in one format, with the ImportFiles helpers for zips,
 * gzip, Cook'n tables and a RecipePad SQLite backup, and runs that format's ImportFromFileStream
 * through Import, which rewinds the stream and lists the recipes. The asserts compare titles,
 * joined ingredient and direction lines, times in minutes, and lists. Only the backup test writes
 * to the shared database: it exports two saved recipes, changes the first and deletes the second,
 * then restores the file with SaveAllRecipes and checks each field by id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.DataModel.FileImporters;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Import of other apps' export files and restore of the app's own backup, each file made
    /// here in the format the importer reads.
    /// </summary>
    [Collection("Core")]
    public class FileImporterTests
    {
        /// <summary>
        /// Expected multi-line fields are joined with Environment.NewLine, as the importers give
        /// them back.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        [Fact]
        public async Task A_backup_exported_by_the_app_restores_its_recipes()
        {
            // The text fields hold markup, an ampersand, a URL and blank lines, and the restore
            // must give each of them back exactly as it was.
            var cake = new Recipe
            {
                Title = "Backup cake",
                Ingredients = "<b>Cake</b>" + NL + "2 cups flour & sugar" + NL + "<b>See https://example.org/flour</b>",
                Directions = "Mix <b>well</b>." + NL + NL + "<b><i>Bake</i></b> at 180°C.",
                Notes = "Keeps <i>three</i> days." + NL + "<b>Freezes</b> well.",
                Courses = new List<string> { "Desserts", "Baking" },
                Categories = new List<string> { "Cakes", "Family" },
                Collections = new List<string> { "Sunday" },
                Source = "https://example.org/cake",
                ServingSize = "8 slices",
                PreparationTime = 90,
                CookingTime = 45,
                Rating = 4,
                IsFavourite = true,
                NutServingSize = "1 slice",
                NutCalories = 250.5,
                NutProtein = 3,
            };
            // Two photos, which must come back in this order.
            cake.AddPhoto(new byte[] { 1, 2, 3 });
            cake.AddPhoto(new byte[] { 4, 5 });
            await cake.AddUpdateRecipe();
            // The icing links to the cake by id; the restore must keep the link.
            var icing = new Recipe { Title = "Backup icing", Ingredients = "1 cup sugar", LinkedRecipeIds = new List<string> { cake.Id } };
            await icing.AddUpdateRecipe();

            // AddedDate is read from the database after saving, and the restore must keep it and
            // not set a new one.
            var addedDate = new RecipeRepository().GetById(cake.Id).AddedDate;
            byte[] backup;
            using (var stream = new MemoryStream())
            {
                // The HTML zip that the export writes is the backup that FileImporterGarnoLio
                // reads.
                Assert.Equal(2, await new FileExporterBase().ExportRecipesAsHtml(new[] { cake, icing }, stream, CancellationToken.None));
                backup = stream.ToArray();
            }

            // Changes after the backup: the restore must put back the title and favourite flag
            // from the backup and bring back the deleted icing.
            cake.Title = "Changed cake";
            cake.IsFavourite = false;
            await cake.SaveChanges();
            await icing.DeleteRecipe();

            // With false as the fourth argument the import still yields both recipes; only their
            // count is checked here.
            Assert.Equal(2, FileImporterGarnoLio.ImportFromFileStream("GarnoLio.zip", new MemoryStream(backup), null, false, CancellationToken.None).Count());
            // A new stream over the backup, since the previous import read the first one.
            var saved = await FileImporter.SaveAllRecipes(FileImporterGarnoLio.ImportFromFileStream("GarnoLio.zip", new MemoryStream(backup), null, true, CancellationToken.None), CancellationToken.None);

            Assert.Equal(2, saved);
            var restored = new RecipeRepository().GetById(cake.Id);
            Assert.Equal("Backup cake", restored.Title);
            Assert.Equal(cake.Ingredients, restored.Ingredients);
            Assert.Equal(cake.Directions, restored.Directions);
            Assert.Equal(cake.Notes, restored.Notes);
            Assert.Equal(addedDate, restored.AddedDate);
            // Courses and categories are compared sorted, so their order is not checked.
            Assert.Equal(new[] { "Baking", "Desserts" }, restored.Courses.OrderBy(c => c));
            Assert.Equal(new[] { "Cakes", "Family" }, restored.Categories.OrderBy(c => c));
            Assert.Equal(new[] { "Sunday" }, restored.Collections);
            Assert.Equal((cake.Source, cake.ServingSize, 90, 45, 4, true), (restored.Source, restored.ServingSize, restored.PreparationTime, restored.CookingTime, restored.Rating, restored.IsFavourite));
            // NutSodium was never set and comes back null.
            Assert.Equal(("1 slice", 250.5, 3.0, (double?)null), (restored.NutServingSize, restored.NutCalories, restored.NutProtein, restored.NutSodium));
            Assert.Equal(new[] { new byte[] { 1, 2, 3 }, new byte[] { 4, 5 } }, restored.Photos);
            // The deleted icing is back among the recipes not deleted, exactly once.
            var restoredIcing = Assert.Single(new RecipeRepository().GetAllExceptDeleted(), r => r.Id == icing.Id);
            Assert.Equal(new[] { cake.Id }, new RecipeRepository().GetById(restoredIcing.Id).LinkedRecipeIds);
        }

        [Fact]
        public void A_file_of_the_wrong_format_is_refused()
        {
            // A factory, so each importer reads its own new stream.
            Func<MemoryStream> textFile = () => new MemoryStream(Encoding.UTF8.GetBytes("Soup" + NL + "1 onion"));

            // A zip that holds a Paprika entry is refused by the app's own backup importer with
            // InvalidDataException.
            Assert.Throws<InvalidDataException>(() => Import(FileImporterGarnoLio.ImportFromFileStream, new MemoryStream(ImportFiles.Zip(("Soup.paprikarecipe", ImportFiles.Gzip("{\"name\":\"Soup\"}"))))));
            // For Paprika any exception passes; its type is not checked.
            Assert.ThrowsAny<Exception>(() => Import(FileImporterPaprika.ImportFromFileStream, textFile()));
            Assert.Throws<InvalidDataException>(() => Import(FileImporterMealMaster.ImportFromFileStream, textFile()));
            Assert.Throws<InvalidDataException>(() => Import(FileImporterMasterCook.ImportFromFileStream, textFile()));
        }

        [Fact]
        public void Meal_Master_text_gives_its_recipes_with_sections_columns_and_continued_lines()
        {
            // A Meal-Master header line starts each recipe and "MMMMM" alone ends it; Title,
            // Categories and Yield are fields; PadRight(40) puts "2 Eggs" in the second ingredient
            // column; "-softened" continues the line above it, and the dashed line with TOPPING
            // heads a section.
            var text = string.Join(NL,
                "MMMMM----- Recipe via Meal-Master (tm) v8.05",
                " ",
                "      Title: Lemon Bars",
                " Categories: Desserts, Cookies",
                "      Yield: 16 servings",
                " ",
                "      1 c  Flour".PadRight(40) + "      2    Eggs",
                "    1/2 c  Butter",
                "           -softened",
                " ",
                "MMMMM---------------------------TOPPING--------------------------",
                "      2 tb Lemon juice",
                " ",
                "  Mix the flour and butter and press",
                "  into a pan.",
                " ",
                "  Bake at 350F.",
                "MMMMM",
                "",
                "MMMMM----- Recipe via Meal-Master (tm) v8.05",
                "      Title: Toast",
                "      1    Slice bread",
                "",
                "  Toast it.",
                "MMMMM");

            // The text is encoded as Latin-1.
            var recipes = Import(FileImporterMealMaster.ImportFromFileStream, new MemoryStream(Encoding.Latin1.GetBytes(text)));

            Assert.Equal(new[] { "Lemon Bars", "Toast" }, recipes.Select(r => r.Title));
            var bars = recipes[0];
            // "Desserts, Cookies" is split at the comma; the assertion expects Cookies, then
            // Desserts.
            Assert.Equal(new[] { "Cookies", "Desserts" }, bars.Categories);
            Assert.Equal("16 servings", bars.ServingSize);
            // Runs of spaces collapse to one, so "      1 c  Flour" gives "1 c Flour"; the second
            // column's "2 Eggs" follows its row, "Butter" and "-softened" join as "Butter
            // softened", and the section name stays as a line of its own.
            Assert.Equal(string.Join(NL, "1 c Flour", "2 Eggs", "1/2 c Butter softened", "TOPPING", "2 tb Lemon juice"), bars.Ingredients);
            // Lines within a paragraph are joined with a space; the blank line between paragraphs
            // becomes one line break.
            Assert.Equal("Mix the flour and butter and press into a pan." + NL + "Bake at 350F.", bars.Directions);
            // The second recipe has no blank lines between title and ingredients, and only one
            // ingredient and one direction.
            Assert.Equal(("1 Slice bread", "Toast it."), (recipes[1].Ingredients, recipes[1].Directions));
        }

        [Fact]
        public void MasterCook_xml_and_text_give_the_same_recipe()
        {
            // MasterCook XML: Serv qty gives ServingSize, PrpT elapsed "0:15" gives the
            // preparation time, and each IngR gives "qty unit name", with its IPrp after a comma.
            var mx2 = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + NL +
                "<mx2 source=\"MasterCook 5.0\"><Summ><Nam>Pancakes</Nam></Summ>" +
                "<RcpE name=\"Pancakes\" author=\"\"><Serv qty=\"4\"/><PrpT elapsed=\"0:15\"/>" +
                "<CatS><CatT>Breakfast</CatT><CatT>Quick</CatT></CatS>" +
                "<IngR name=\"flour\" unit=\"cups\" qty=\"2\"><IPrp>sifted</IPrp></IngR><IngR name=\"milk\" unit=\"cup\" qty=\"1\"/>" +
                "<DirS><DirT>Whisk.</DirT><DirT>Fry.</DirT></DirS><Natn>Serve warm.</Natn><TTim elapsed=\"0:45\"/></RcpE></mx2>";
            // The same recipe as MasterCook text, where "flour -- sifted" must give the same
            // "flour, sifted".
            var mxp = string.Join(NL,
                "                     *  Exported from  MasterCook  *",
                "",
                "                                Pancakes",
                "",
                "Recipe By     : ",
                "Serving Size  : 4     Preparation Time :0:15",
                "Categories    : Breakfast                        Quick",
                "",
                "  Amount  Measure       Ingredient -- Preparation Method",
                "--------  ------------  --------------------------------",
                "   2      cups          flour -- sifted",
                "   1      cup           milk",
                "",
                "Whisk.",
                "Fry.",
                "",
                "                   - - - - - - - - - - - - - - - - - - ",
                "",
                "NOTES : Serve warm.");

            // Both forms are checked against the same expected values.
            foreach (var file in new[] { mx2, mxp })
            {
                var recipe = Assert.Single(Import(FileImporterMasterCook.ImportFromFileStream, new MemoryStream(Encoding.UTF8.GetBytes(file))));
                // Elapsed "0:15" is read as hours:minutes, 0 * 60 + 15 = 15 minutes.
                Assert.Equal(("Pancakes", "4", 15), (recipe.Title, recipe.ServingSize, recipe.PreparationTime));
                Assert.Equal(new[] { "Breakfast", "Quick" }, recipe.Categories);
                Assert.Equal("2 cups flour, sifted" + NL + "1 cup milk", recipe.Ingredients);
                Assert.Equal(("Whisk." + NL + "Fry.", "Serve warm."), (recipe.Directions, recipe.Notes));
            }
        }

        [Fact]
        public void Paprika_export_of_gzipped_json_gives_its_recipes()
        {
            // The JSON "\\n" in the C# string is a JSON escape, so ingredients and directions hold
            // real "\n" breaks; description and notes are to be joined with a blank line into
            // Notes; "10 mins" gives 10 and "1 hr 5 mins" gives 60 + 5 = 65.
            var json = "{\"name\":\"Tomato Soup\",\"ingredients\":\"4 tomatoes\\n1 onion\",\"directions\":\"Chop.\\nSimmer.\"," +
                "\"description\":\"A classic.\",\"notes\":\"Freezes well.\",\"servings\":\"4\",\"prep_time\":\"10 mins\",\"cook_time\":\"1 hr 5 mins\"," +
                "\"source\":\"Grandma\",\"source_url\":\"\",\"categories\":[\"Vegetarian\",\"Soups\"],\"rating\":5,\"photo_data\":null}";
            // Two gzipped entries in one zip; the second holds only a name.
            var file = new MemoryStream(ImportFiles.Zip(("Tomato Soup.paprikarecipe", ImportFiles.Gzip(json)), ("Bread.paprikarecipe", ImportFiles.Gzip("{\"name\":\"Bread\"}"))));

            var recipes = Import(FileImporterPaprika.ImportFromFileStream, file);

            // Recipes come out in the order of the zip entries.
            Assert.Equal(new[] { "Tomato Soup", "Bread" }, recipes.Select(r => r.Title));
            var soup = recipes[0];
            Assert.Equal(("4 tomatoes\n1 onion", "Chop.\nSimmer.", "A classic." + NL + NL + "Freezes well."), (soup.Ingredients, soup.Directions, soup.Notes));
            Assert.Equal(("4", 10, 65, "Grandma", 5), (soup.ServingSize, soup.PreparationTime, soup.CookingTime, soup.Source, soup.Rating));
            // Given as Vegetarian then Soups, expected as Soups then Vegetarian.
            Assert.Equal(new[] { "Soups", "Vegetarian" }, soup.Categories);
        }

        [Fact]
        public void ChefTap_zip_of_text_files_gives_title_source_ingredients_and_directions()
        {
            // ChefTap text: the first line is the title, the second the source, the third the
            // notes; after a blank line come the ingredients up to the next blank line, then the
            // directions.
            var text = string.Join(NL, "Banana Bread", "https://example.org/banana", "Moist and easy.", "", "3 bananas", "1 cup sugar", "salt", "", "1. Mash the bananas.", "2. Bake 1 hour.");
            // The photo.jpg entry is not a recipe, so exactly one recipe is expected.
            var file = new MemoryStream(ImportFiles.Zip(("Banana Bread.txt", Encoding.UTF8.GetBytes(text)), ("photo.jpg", new byte[] { 1 })));

            var recipe = Assert.Single(Import(FileImporterChefTap.ImportFromFileStream, file));

            Assert.Equal(("Banana Bread", "https://example.org/banana", "Moist and easy."), (recipe.Title, recipe.Source, recipe.Notes));
            Assert.Equal(string.Join(NL, "3 bananas", "1 cup sugar", "salt"), recipe.Ingredients);
            Assert.Equal(string.Join(NL, "1. Mash the bananas.", "2. Bake 1 hour."), recipe.Directions);
        }

        [Fact]
        public void Recipe_Pad_backup_of_an_sqlite_database_gives_its_recipes()
        {
            // RecipePad rows are linked by key: recipe 1 owns ingredient group 10, which owns
            // ingredients 20 and 21; the procedure names the recipe, and the Tags row joins recipe
            // 1 to tag 40.
            var file = new MemoryStream(ImportFiles.RecipePadBackup(db =>
            {
                db.Insert(new FileImporterRecipePad.RPRecipe { Z_PK = "1", ZNAME = "Pad pie", ZRATING = 3, ZISFAVORITE = 1, ZSERVINGS = "6", ZMYNOTES = "Crisp.", ZRECIPESOURCEURL = "https://example.org/pie" });
                db.Insert(new FileImporterRecipePad.GroupedIngredients { Z_PK = "10", ZRECIPE = "1" });
                // Inserted before ingredient 20 but with index order 2, so it must come second: "2
                // cups apples", then "1 egg".
                db.Insert(new FileImporterRecipePad.Ingredients { Z_PK = "21", ZINDEXORDER = 2, ZINGREDIENTGROUP = "10", ZQUANTITY = "1", ZINGREDIENT = "egg" });
                db.Insert(new FileImporterRecipePad.Ingredients { Z_PK = "20", ZINDEXORDER = 1, ZINGREDIENTGROUP = "10", ZQUANTITY = "2", ZUNIT = "cups", ZINGREDIENT = "apples" });
                db.Insert(new FileImporterRecipePad.Procedure { Z_PK = "30", ZINDEXORDER = 1, ZRECIPE = "1", ZINSTRUCTION = "Fill." });
                db.Insert(new FileImporterRecipePad.RecipeTags { Z_PK = "40", ZTAGNAME = "Desserts" });
                db.Insert(new FileImporterRecipePad.Tags { Z_8RECIPES = "1", Z_9TAGS = "40" });
            }));

            var recipe = Assert.Single(Import(FileImporterRecipePad.ImportFromFileStream, file));

            // ZISFAVORITE 1 gives IsFavourite true.
            Assert.Equal(("Pad pie", "6", 3, true, "Crisp.", "https://example.org/pie"), (recipe.Title, recipe.ServingSize, recipe.Rating, recipe.IsFavourite, recipe.Notes, recipe.Source));
            Assert.Equal("2 cups apples" + NL + "1 egg", recipe.Ingredients);
            // The tag comes back as the recipe's one course.
            Assert.Equal(("Fill.", "Desserts"), (recipe.Directions, Assert.Single(recipe.Courses)));
        }

        [Fact]
        public void AccuChef_H_I_and_K_lines_of_one_ingredient_join_into_one_line()
        {
            var text = "*****AccuChef Import File\r\nARolls\r\nH2 cups\r\nIflour\r\nKsifted\r\nH1 tsp\r\nIsalt\r\nIyeast\r\nJBake.\r\nZ.....End of recipe definition\r\n";

            var recipe = Assert.Single(Import(FileImporterAccuChef.ImportFromFileStream, new MemoryStream(Encoding.Latin1.GetBytes(text))));

            Assert.Equal(string.Join(NL, "2 cups flour, sifted", "1 tsp salt", "yeast"), recipe.Ingredients);
        }

        [Fact]
        public void Recipes_without_times_ingredients_or_a_directions_header_do_not_stop_an_import()
        {
            // Cook'n tables use "||||" between fields and "[null]" for no value; recipe r1 has no
            // times, and ingredient i1 names food f1 and unit u9 while the unit table is empty.
            var cookn = new MemoryStream(ImportFiles.Zip(
                ("temp_recipe.dsv", ImportFiles.ArchiveCooknTable("r1||||Boil them.||||2||||[null]||||0||||[null]||||[null]||||[null]||||[null]")),
                ("temp_recipe_desc.dsv", ImportFiles.ArchiveCooknTable("r1||||Cookn eggs||||Quick.||||c1||||1||||[null]||||[null]")),
                ("temp_ingredient.dsv", ImportFiles.ArchiveCooknTable("i1||||2||||2||||u9||||[null]||||[null]||||f1||||[null]||||[null]||||1||||r1")),
                ("temp_food.dsv", ImportFiles.ArchiveCooknTable("f1||||egg||||eggs||||[null]||||[null]||||[null]")),
                ("temp_unit.dsv", ImportFiles.ArchiveCooknTable()),
                ("temp_chapter.dsv", ImportFiles.ArchiveCooknTable()),
                ("temp_media.dsv", ImportFiles.ArchiveCooknTable())));
            var eggs = Assert.Single(Import(FileImporterCookn.ImportFromFileStream, cookn));
            // Quantity 2 with food egg/eggs gives "2 eggs"; no time gives a CookingTime of 0.
            Assert.Equal(("Cookn eggs", "2 eggs", 0), (eggs.Title, eggs.Ingredients, eggs.CookingTime));

            // Recipe 1 has no ingredient groups; recipe 2 has two groups, whose ingredients must
            // be joined in index order.
            var pad = new MemoryStream(ImportFiles.RecipePadBackup(db =>
            {
                db.Insert(new FileImporterRecipePad.RPRecipe { Z_PK = "1", ZNAME = "Plain toast" });
                db.Insert(new FileImporterRecipePad.RPRecipe { Z_PK = "2", ZNAME = "Layer cake" });
                db.Insert(new FileImporterRecipePad.GroupedIngredients { Z_PK = "10", ZRECIPE = "2" });
                db.Insert(new FileImporterRecipePad.GroupedIngredients { Z_PK = "11", ZRECIPE = "2" });
                db.Insert(new FileImporterRecipePad.Ingredients { Z_PK = "20", ZINDEXORDER = 1, ZINGREDIENTGROUP = "10", ZQUANTITY = "2", ZUNIT = "cups", ZINGREDIENT = "flour" });
                db.Insert(new FileImporterRecipePad.Ingredients { Z_PK = "21", ZINDEXORDER = 2, ZINGREDIENTGROUP = "11", ZQUANTITY = "1", ZUNIT = "cup", ZINGREDIENT = "cream" });
            }));
            var padRecipes = Import(FileImporterRecipePad.ImportFromFileStream, pad);
            Assert.Equal(new[] { "Plain toast", "Layer cake" }, padRecipes.Select(r => r.Title));
            Assert.Equal("2 cups flour" + NL + "1 cup cream", padRecipes[1].Ingredients);

            // Carta text with an ingredients header and no directions header; Directions may be
            // null or empty.
            var carta = new MemoryStream(Encoding.Latin1.GetBytes("Plain soep\r\n\r\n* Ingrediënten\r\n1 ui\r\n2 wortels\r\n"));
            var soep = Assert.Single(Import(FileImporterCarta.ImportFromFileStream, carta));
            Assert.Equal(("1 ui" + NL + "2 wortels", ""), (soep.Ingredients, soep.Directions ?? ""));
        }

        [Fact]
        public void A_Bento_workbook_with_formatted_text_and_columns_past_Z_gives_each_cell()
        {
            // The SpreadsheetML namespace of an .xlsx workbook.
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            // Shared string 0 is "Recipe Name", 1 is "Ingredients", 2 is rich text of two runs;
            // the cells of column AA, past Z, hold the ingredients, and AA2 is an inline string,
            // not a shared one.
            var file = new MemoryStream(ImportFiles.Zip(
                ("xl/sharedStrings.xml", $@"<sst xmlns=""{main}""><si><t>Recipe Name</t></si><si><t>Ingredients</t></si><si><r><t xml:space=""preserve"">Bold </t></r><r><t>bean salad</t></r></si></sst>"),
                ("xl/worksheets/sheet1.xml", $@"<worksheet xmlns=""{main}""><sheetData>
<row r=""1""><c r=""A1"" t=""s""><v>0</v></c><c r=""AA1"" t=""s""><v>1</v></c></row>
<row r=""2""><c r=""A2"" t=""s""><v>2</v></c><c r=""AA2"" t=""inlineStr""><is><t>1 can beans</t></is></c></row>
</sheetData></worksheet>")));

            var recipe = Assert.Single(Import(FileImporterBento.ImportFromFileStream, file));

            // The two runs join as "Bold bean salad", keeping the space that xml:space="preserve"
            // holds.
            Assert.Equal(("Bold bean salad", "1 can beans"), (recipe.Title, recipe.Ingredients));
        }

        [Fact]
        public void A_CookBook_archive_gives_the_photo_it_holds()
        {
            var photo = new MemoryStream();
            // A 40 by 30 bitmap compressed to PNG, so the archive's image entry is a real picture.
            Android.Graphics.Bitmap.CreateBitmap(40, 30, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, photo);
            var file = new MemoryStream(ImportFiles.Zip(
                ("Book salad.html", Encoding.UTF8.GetBytes("<html><body><h1 itemprop=\"name\">Book salad</h1><img itemprop=\"image\" src=\"images/salad.png\"><li itemprop=\"recipeIngredient\">1 lettuce</li></body></html>")),
                ("images/salad.png", photo.ToArray())));

            var recipe = Assert.Single(Import(FileImporterCookBook.ImportFromFileStream, file));

            Assert.True(recipe.HasPhoto);
        }

        /// <summary>
        /// Takes the signature all the ImportFromFileStream methods share; it rewinds the stream so
        /// a file just written reads from its start, and ToList runs the whole import inside the
        /// call, so errors arise within the Assert.Throws lambdas.
        /// </summary>
        private static List<Recipe> Import(Func<string, Stream, Func<string, Task<MemoryStream>>, bool, CancellationToken, IEnumerable<Recipe>> importer, Stream file)
        {
            file.Position = 0;
            return importer("file", file, null, true, CancellationToken.None).ToList();
        }
    }
}
