/*
 * Checks the Kochbuch importer on a zip that holds a .reze XML file, and the HTML export of a
 * recipe with two photos. The import runs IsValidFile, then ImportFromFileStream, then
 * FileImporter.SaveAllRecipes, and the result is read back from RecipeCollection. The export test
 * opens the zip it produced with SharpZipLib and checks the order of entries, the escaping of the
 * HTML and the bytes of the photos. The constructor takes the Core fixture only to share its
 * started app and database.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.DataModel.FileImporters;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class FileImportExportTests
    {
        public FileImportExportTests(CoreFixture fixture)
        {
        }

        [Fact]
        public async Task AKochbuchArchiveIsImportedAndSaved()
        {
            // The recipe names category key k2 in Kategorien, with a trailing "|", and sits inside
            // the Kuchen category element, so it is expected to end up in both Backen and Kuchen;
            // Bild is empty, so no photo.
            const string reze = @"<Kochbuch>
  <Kategorien><Kategorie Key=""k1"" Name=""Kuchen"" /><Kategorie Key=""k2"" Name=""Backen"" /></Kategorien>
  <Kategorie Name=""Kuchen"">
    <Rezept Name=""Imported apple cake"" Anmerkung=""Best warm"" Kategorien=""k2|"" Dauer=""20"" Kochzeit=""45"" Quelle=""Oma"" PersonenAnzahlString=""8"" Bewertung=""5"" Bild="""">
      <Zutaten>3 apples
200 g flour</Zutaten>
      <Zubereitung>Bake.</Zubereitung>
    </Rezept>
  </Kategorie>
</Kochbuch>";
            // A zip built in memory with one entry named Meine.reze.
            var archive = ImportFiles.Zip(("Meine.reze", reze));

            // IsValidFile is given a function that opens the file; here each call returns a new
            // stream over the archive.
            Assert.True(FileImporterKochbuch.IsValidFile("Meine.zip", _ => new MemoryStream(archive)));
            var recipes = FileImporterKochbuch.ImportFromFileStream("Meine.zip", new MemoryStream(archive), null, true, CancellationToken.None);
            // SaveAllRecipes returns the number of recipes saved.
            Assert.Equal(1, await FileImporter.SaveAllRecipes(recipes, CancellationToken.None));

            var recipe = RecipeCollection.Instance.List.Single(r => r.Title == "Imported apple cake");
            Assert.Equal(new[] { "Backen", "Kuchen" }, recipe.Categories);
            // Line breaks are compared as "\n", so the ingredients pass with "\r\n" or "\n".
            Assert.Equal("3 apples\n200 g flour", recipe.Ingredients.Replace("\r\n", "\n"));
            Assert.Equal("Bake.", recipe.Directions);
            // Dauer 20 becomes PreparationTime, Kochzeit 45 CookingTime, PersonenAnzahlString "8"
            // ServingSize, Bewertung 5 Rating, Quelle Source and Anmerkung Notes.
            Assert.Equal((20, 45, "8", 5, "Oma", "Best warm"), (recipe.PreparationTime, recipe.CookingTime, recipe.ServingSize, recipe.Rating, recipe.Source, recipe.Notes));
        }

        [Fact]
        public void AFileOfAnotherFormatIsNotTakenForAKochbuchArchive()
        {
            // A zip with no .reze entry and a plain text file must both be refused.
            var otherZip = ImportFiles.Zip(("recipes.html", "<html></html>"));
            var text = Encoding.UTF8.GetBytes("Apple cake\n3 apples");

            Assert.False(FileImporterKochbuch.IsValidFile("recipes.zip", _ => new MemoryStream(otherZip)));
            Assert.False(FileImporterKochbuch.IsValidFile("recipe.txt", _ => new MemoryStream(text)));
        }
    

        [Fact]
        public async Task RecipesAreExportedToAZipOfRecipesHtmlAndPhotos()
        {
            // The title holds markup to check the escaping, and a PreparationTime of 90 minutes is
            // exported as the duration PT1H30M.
            var recipe = new Recipe { Title = "Exported <b>bread</b>", Ingredients = "500 g flour", Directions = "Knead.", PreparationTime = 90, NutCalories = 250 };
            recipe.AddPhoto(new byte[] { 0xFF, 0xD8, 1, 2 });
            // Two photos, so the zip holds recipes.html plus two photo entries.
            recipe.AddPhoto(new byte[] { 0xFF, 0xD8, 3 });
            await recipe.AddUpdateRecipe();

            var output = new MemoryStream();
            var exporter = new FileExporterBase();
            // The export returns the number of recipes written.
            Assert.Equal(1, await exporter.ExportRecipesAsHtml(new[] { recipe }, output, CancellationToken.None));

            using (var zip = new ZipFile(new MemoryStream(output.ToArray())))
            {
                var names = zip.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Equal("recipes.html", names[0]);
                Assert.Equal(3, names.Count);
                var html = new StreamReader(zip.GetInputStream(zip.GetEntry("recipes.html"))).ReadToEnd();
                // The title's < and > are written escaped, not as markup.
                Assert.Contains("Exported &lt;b&gt;bread&lt;/b&gt;", html);
                Assert.Contains("500 g flour", html);
                Assert.Contains("itemprop=\"prepTime\"", html);
                Assert.Contains("PT1H30M", html);
                Assert.Contains("<meta content=\"250\"", html);
                var photo = new MemoryStream();
                // The first photo entry holds the first photo's bytes unchanged.
                zip.GetInputStream(zip.GetEntry(names[1])).CopyTo(photo);
                Assert.Equal(new byte[] { 0xFF, 0xD8, 1, 2 }, photo.ToArray());
                // Each photo entry is named in the HTML.
                Assert.All(names.Skip(1), n => Assert.Contains(n, html));
            }
        }
    }
}
