using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarnoLio.Core;
using GarnoLio.Core.DataModel;
using GarnoLio.Core.Interface.DataModel;
using GarnoLio.Core.ServiceInterface;
using Xunit;

namespace GarnoLio.Tests
{
    [Collection("Core")]
    public class CookbookTests
    {
        public CookbookTests(CoreFixture fixture)
        {
            ServiceLocator.LocalizationUtils = new UsLocalizationUtils();
        }

        [Fact]
        public async Task ACookbookOfAChapterAndARecipeIsDrawnPageByPage()
        {
            var recipe = new Recipe { Title = "Cookbook soup", Ingredients = "2 leeks\n1 potato", Directions = "Simmer.", NutCalories = 120 };
            await recipe.AddUpdateRecipe();

            var cookbook = Cookbook.CreateNewCookbook();
            cookbook.CoverPageTitle = "Family recipes";
            cookbook.CoverPageSubtitle = "Winter";
            string toast = null;
            cookbook.AddSelectedAddToCookbookItems(new ObservableCollection<SelectableObject<AddToCookbookItem>>
            {
                new SelectableObject<AddToCookbookItem> { Value = AddToCookbookItem.CreateChapterCookbookItem("Soups"), IsChecked = true },
                new SelectableObject<AddToCookbookItem> { Value = AddToCookbookItem.CreateRecipeCookbookItem(recipe, true), IsChecked = true }
            }, t => toast = t);
            Assert.Equal(new[] { CookbookItemType.Chapter, CookbookItemType.Recipe }, cookbook.CookbookItems.Select(i => i.ItemType));
            Assert.StartsWith("1 ", toast);

            var renderer = new RecordingRenderer();
            var creator = new CookbookCreator(cookbook, renderer, 72);
            creator.CreateCookbook(new CancellationTokenSource(), true, null, true, false, true);

            Assert.Same(creator, renderer.Creator);
            Assert.Equal(renderer.Pages.Count, renderer.FinishedPages);
            Assert.Contains("Family recipes", renderer.Pages[0]);
            Assert.Contains("Winter", renderer.Pages[0]);
            var chapterPage = renderer.Pages.FindIndex(p => p.Contains("Soups"));
            var recipePage = renderer.Pages.FindIndex(p => p.Contains("Cookbook soup"));
            Assert.True(0 < chapterPage && chapterPage < recipePage);
            Assert.Contains("2 leeks", renderer.Pages[recipePage]);
            Assert.Contains("Simmer.", renderer.Pages[recipePage]);
            Assert.Contains(renderer.Pages[recipePage], t => t.Contains("120"));
            // The recipe is kept for the contents page.
            Assert.Contains(creator.TableOfContentsItems, i => i.Title == "Cookbook soup" && !i.IsChapter);
        }

        private class UsLocalizationUtils : ILocalizationUtils
        {
            public string GetDefaultLanguage() => "en";
            public void SetLanguage(string language) { }
            public string GetRegionCode() => "US";
        }

        /// <summary>
        /// Keeps the text drawn on each page.
        /// </summary>
        private class RecordingRenderer : ICookbookRenderer
        {
            public CookbookCreator Creator;
            public List<List<string>> Pages = new List<List<string>>();
            public int FinishedPages;

            public bool UseFullSizeCoverPagePhoto => false;
            public void Initialise(CookbookCreator cookbookCreator) => Creator = cookbookCreator;
            public void CreatePage(bool includePageNumber) => Pages.Add(new List<string>());
            public void FinishPage() => FinishedPages++;
            public void PrintText(bool includePageNumber) { }
            public void AddBoldCenteredText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height) => Pages.Last().Add(text);
            public void AddBottomRightAlignedText(string text, double fontSize, PortableColor portableColor, double x, double y, double width, double height) => Pages.Last().Add(text);
            public void AddTextColumn(int column, List<AttributedString> attributedStringText, double fontSize, PortableColor textColour,
                PortableColor boldTextColour, bool isAllBold, double x, double y, double lineSpacing, double width, CookbookTextAlignment cookbookTextAlignment)
                => Pages.Last().AddRange(attributedStringText.Select(a => a.UnformattedValue));
            public void DrawRectangleFilled(PortableColor portableColor, double x, double y, double width, double height, double alpha) { }
            public void DrawRectangleBorder(PortableColor portableColor, double x, double y, double width, double height, double borderWidth) { }
            public void DrawEllipseFilled(PortableColor portableColor, double x, double y, double diameter, double alpha) { }
            public void DrawEllipseBorder(PortableColor portableColor, double x, double y, double diameter, double borderWidth) { }
            public void AddPhotoCroppedToSquare(byte[] photo, double x, double y, double photoWidth, double photoHeight) { }
            public void AddPhotoCroppedToDestination(byte[] photo, double x, double y, double photoWidth, double photoHeight) { }
            public void AddPhotoScaledToFit(byte[] photo, double x, double y, double photoWidth, double photoHeight) { }
        }
    }
}
