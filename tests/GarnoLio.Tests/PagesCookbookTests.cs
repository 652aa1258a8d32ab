using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GarnoLio.Core.DataModel;
using GarnoLio.DataModel;
using Xunit;

namespace GarnoLio.Tests
{
    /// <summary>
    /// The cookbook, settings, account, Alexa, import/export and help pages on the device.
    /// </summary>
    [Collection("Core")]
    public class PagesCookbookTests
    {
        private readonly CoreFixture fixture;

        public PagesCookbookTests(CoreFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void A_cookbook_of_recipes_is_written_as_a_PDF_of_its_pages()
        {
            var recipes = RecipeCollection.Instance.List.Take(2).ToList();
            var cookbook = Cookbook.CreateNewCookbook();
            cookbook.Name = "Family favourites";
            cookbook.AddChapter("Mains");
            cookbook.AddRecipes(recipes);

            var file = new CookbookPrint(new Android.Support.V7.App.AppCompatActivity(), cookbook).CreatePDF(new CancellationTokenSource());

            Assert.Equal("Family favourites.pdf", Path.GetFileName(file));
            var pdf = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            Assert.StartsWith("%PDF", pdf);
            Assert.Contains("(Mains)", pdf);
            Assert.All(recipes, r => Assert.Contains("(" + r.Title + ")", pdf));
        }
    }
}
