/*
 * Builds data rows for formats whose content is XML, sent either as one document's bytes or inside
 * a zip. Zip here is this class's own helper taking name and text pairs, and it encodes each text
 * as UTF-8. The Bento row is a minimal spreadsheet. Each other row holds one recipe, linked to a
 * chapter or category by key where the format has one.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Files in other apps' export formats for the import buttons: button id name, file name,
    /// content and the title of the recipe it holds.
    /// </summary>
    public static partial class ImportFiles
    {
        public static IEnumerable<object[]> XmlFiles()
        {
            // This is the SpreadsheetML main namespace, set as the default namespace of both sheet
            // parts so that their elements are in it.
            const string main = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            // Cells with t="s" hold an index into sharedStrings, so A1's 0 gives Recipe Name, B1's
            // 1 gives Ingredients and A2's 2 gives Bento bean salad. Cells with inlineStr carry
            // their own text, so the header row mixes both kinds.
            yield return new object[]
            {
                "button_ImportFile_FileNameBento", "Recipes.xlsx",
                Zip(
                    ("xl/sharedStrings.xml", $@"<sst xmlns=""{main}""><si><t>Recipe Name</t></si><si><t>Ingredients</t></si><si><t>Bento bean salad</t></si></sst>"),
                    ("xl/worksheets/sheet1.xml", $@"<worksheet xmlns=""{main}""><sheetData>
<row r=""1""><c r=""A1"" t=""s""><v>0</v></c><c r=""B1"" t=""s""><v>1</v></c><c r=""C1"" t=""inlineStr""><is><t>Directions</t></is></c></row>
<row r=""2""><c r=""A2"" t=""s""><v>2</v></c><c r=""B2"" t=""inlineStr""><is><t>1 can beans</t></is></c><c r=""C2"" t=""inlineStr""><is><t>Mix.</t></is></c></row>
</sheetData></worksheet>")),
                "Bento bean salad",
            };
            // The recipe's CookbookChapterID of 1 matches the chapter with ID 1, named Soups. The
            // verbatim string keeps its line breaks in the file.
            yield return new object[]
            {
                "button_ImportFile_FileNameLivingCookbook", "Cookbook.fdx",
                Encoding.UTF8.GetBytes(@"<fdx><Cookbooks><Cookbook><CookbookChapters><CookbookChapter ID=""1"" Name=""Soups"" /></CookbookChapters></Cookbook></Cookbooks>
<Recipes><Recipe Name=""Living leek soup"" CookbookChapterID=""1"" Servings=""4"" PreparationTime=""15"">
<RecipeIngredients><RecipeIngredient Quantity=""2"" Unit="""" Ingredient=""leeks"" /></RecipeIngredients>
<RecipeProcedures><RecipeProcedure><ProcedureText>Simmer.</ProcedureText></RecipeProcedure></RecipeProcedures>
</Recipe></Recipes></fdx>"),
                "Living leek soup",
            };
            // Empty string values such as SOURCE, YIELD and MEASUREMENT are written as empty
            // elements rather than being left out.
            yield return new object[]
            {
                "button_ImportFile_FileNameMacGourmet", "Recipes.mgourmet4",
                Encoding.UTF8.GetBytes(@"<?xml version=""1.0"" encoding=""UTF-8""?>
<plist version=""1.0""><array><dict>
<key>NAME</key><string>MacGourmet mash</string><key>SOURCE</key><string></string>
<key>SERVINGS</key><integer>2</integer><key>YIELD</key><string></string>
<key>INGREDIENTS_TREE</key><array><dict><key>QUANTITY</key><string>4</string><key>MEASUREMENT</key><string></string><key>DESCRIPTION</key><string>potatoes</string><key>DIRECTION</key><string>peeled</string></dict></array>
<key>DIRECTIONS_LIST</key><array><dict><key>LABEL_TEXT</key><string></string><key>DIRECTION_TEXT</key><string>Boil and mash.</string></dict></array>
<key>NOTES_LIST</key><array></array>
</dict></array></plist>"),
                "MacGourmet mash",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameMyCookbook", "Export.mcb",
                Zip(("My CookBook.xml", @"<cookbook><recipe><title>MyCookbook muffins</title><quantity>12</quantity>
<ingredient><li>200 g flour</li></ingredient><recipetext><li>Bake.</li></recipetext></recipe></cookbook>")),
                "MyCookbook muffins",
            };
            // The .fnml entry sits under an Export folder in the zip, and the cook time is split
            // into an hour part of 0 and a minute part of 20.
            yield return new object[]
            {
                "button_ImportFile_FileNameFoodNetworkRecipeManager", "Export.fnrecipes",
                Zip(("Export/recipe.fnml", @"<fnml><recipes><recipe><title>Food Network fajitas</title>
<ingredients><ingredient><quantity>1</quantity><measure>lb</measure><description>chicken</description></ingredient></ingredients>
<instructions>Grill.</instructions><cookTime><hourQty>0</hourQty><minuteQty>20</minuteQty></cookTime></recipe></recipes></fnml>")),
                "Food Network fajitas",
            };
            // The recipe's Kategorien value refers to the category with Key k1, followed by a
            // pipe. Dauer and Kochzeit are numbers given as attribute strings.
            yield return new object[]
            {
                "button_ImportFile_FileNameKochbuch", "Kochbuch.zip",
                Zip(("Meine.reze", @"<Kochbuch><Kategorien><Kategorie Key=""k1"" Name=""Suppen"" /></Kategorien>
<Rezept Name=""Kochbuch Kartoffelsuppe"" Anmerkung="""" Kategorien=""k1|"" Dauer=""10"" Kochzeit=""30"" Quelle="""" PersonenAnzahlString=""4"" Bewertung=""0"" Bild="""">
<Zutaten>500 g Kartoffeln</Zutaten><Zubereitung>Kochen.</Zubereitung></Rezept></Kochbuch>")),
                "Kochbuch Kartoffelsuppe",
            };
        }
    }
}
