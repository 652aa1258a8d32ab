using System;
using Localization.Core;
using Xunit;

namespace GarnoLio.Tests
{
    public class LocalizationTests
    {
        [Fact]
        public void AppResources_GivesTheEnglishTextOfItsComment()
        {
            Assert.Equal("Creating preview", AppResources.Cookbook_Creating_preview);
            Assert.Equal("Select “Preview” to see what the cookbook will look like.\n"
                + "Select “Edit cookbook” to see all the options you can control when creating are printable cookbook.\n"
                + "Select “Print” or “Save as file” to create a printable cookbook using the current settings.",
                AppResources.Cookbook_No_cookbook_description);
        }

        [Fact]
        public void AppResources_KeyThePiecesLacked_GivesItsValueAndTakesItsFormatArgument()
        {
            Assert.Equal("Cookbooks", AppResources.App_Cookbooks_abbreviated);
            Assert.Equal("(3 selected)", string.Format("(" + AppResources.AddToShoppingList_NUMBEROFITEMS_selected + ")", 3));
        }
    }
}
