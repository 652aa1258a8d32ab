/*
 * Builds data rows for plain-text export formats, each holding one recipe with CRLF line ends. The
 * Meal-Master, AccuChef, Carta and RezkonV texts are encoded as Latin-1 and the rest as UTF-8, so
 * each file's bytes follow the encoding used for that format.
 */
using System.Collections.Generic;
using System.Text;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Files in other apps' export formats for the import buttons: button id name, file name,
    /// content and the title of the recipe it holds.
    /// </summary>
    public static partial class ImportFiles
    {
        public static IEnumerable<object[]> TextFiles()
        {
            yield return new object[]
            {
                "button_ImportFile_FileNameMealMaster", "Toast.mmf",
                Encoding.Latin1.GetBytes("MMMMM----- Recipe via Meal-Master (tm) v8.05\r\n      Title: Picked toast\r\n      1    Slice bread\r\n\r\n  Toast it.\r\nMMMMM\r\n"),
                "Picked toast",
            };
            // Each line starts with a one-letter code. The expected title is the A line without
            // its letter, and the J line joins two steps with a tilde.
            yield return new object[]
            {
                "button_ImportFile_FileNameAccuChef", "Rolls.txt",
                Encoding.Latin1.GetBytes("*****AccuChef Import File*****\r\nAPicked rolls\r\nBBread\r\nD4\r\nMservings\r\nH2 cups\r\nIflour\r\nKdough\r\nJKnead.~Bake.\r\nZ.....End of recipe definition\r\n"),
                "Picked rolls",
            };
            // Ingrediënten contains ë, which Latin-1 stores as one byte where UTF-8 would use two,
            // so this row relies on its bytes being read as Latin-1.
            yield return new object[]
            {
                "button_ImportFile_FileNameCarta", "Soep.txt",
                Encoding.Latin1.GetBytes("Picked soep\r\nMenugang: Voorgerecht\r\nBron: -\r\n\r\n* Ingrediënten\r\n1\tui\r\n\r\n* Bereiding\r\nKook de ui.\r\n-------------------------------------------------------------------------\r\n"),
                "Picked soep",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNamePlanToEat", "Salad.txt",
                Encoding.UTF8.GetBytes("Title: Picked salad\r\nServes: 2\r\nTags: Lunch\r\n\r\nIngredients:\r\n1 lettuce\r\n\r\nDirections:\r\nToss it.\r\n----------\r\n"),
                "Picked salad",
            };
            // The title comes after the banner line and a blank line, with no label in front of
            // it.
            yield return new object[]
            {
                "button_ImportFile_FileNameRecipeWizard", "Stew.rwe",
                Encoding.UTF8.GetBytes("               ** Exported From Recipe Wizard **\r\n\r\nPicked stew\r\n\r\nServing Size  : 4\r\n\r\nIngredients\r\n-----------\r\n1 lb beef\r\n\r\nInstructions\r\n------------\r\nSimmer it. \r\n\r\n- - - - - - - - - - - - - - - - - - -\r\nDo not change format, Recipe Wizard will input as is.\r\n"),
                "Picked stew",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameRezkonSuite", "Suppe.rk",
                Encoding.Latin1.GetBytes("=====REZKONV-Rezept - RezkonV 1.0\r\n\r\n      Titel: Picked Suppe\r\n Kategorien: Suppen\r\n      Menge: 2 Portionen\r\n\r\n      1    Zwiebel\r\n\r\n  Kochen.\r\n=====\r\n"),
                "Picked Suppe",
            };
            // The title line is padded with leading spaces and the expected title has none, so the
            // import must trim it. The ingredient line places amount, measure and ingredient in
            // columns under the dashed header.
            yield return new object[]
            {
                "button_ImportFile_FileNameMasterCook", "Pancakes.mxp",
                Encoding.UTF8.GetBytes("                     *  Exported from  MasterCook  *\r\n\r\n                           Picked pancakes\r\n\r\n" +
                    "Serving Size  : 4     Preparation Time :0:15\r\n\r\n  Amount  Measure       Ingredient -- Preparation Method\r\n" +
                    "--------  ------------  --------------------------------\r\n   2      cups          flour -- sifted\r\n\r\nFry.\r\n\r\n" +
                    "                   - - - - - - - - - - - - - - - - - - \r\n"),
                "Picked pancakes",
            };
        }
    }
}
