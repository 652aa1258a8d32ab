/*
 * Builds data rows for formats whose content is mostly JSON text; the YummySoup row is a property
 * list instead. Food Planner and RecipeSage send plain UTF-8 bytes. Paprika and RecetteTek wrap
 * their JSON with the Zip and Gzip helpers from the archive part of this class.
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
        public static IEnumerable<object[]> JsonFiles()
        {
            // The title is stored with + in place of spaces, while the expected title has spaces,
            // so the import must decode it. %0A inside ingredients is a percent-encoded line feed.
            yield return new object[]
            {
                "button_ImportFile_FileNameFoodPlanner", "Recipes.txt",
                Encoding.UTF8.GetBytes("{\"rows\":[{\"id\":1,\"title\":\"Food+Planner+stew\",\"ingredients\":\"2##cups##water%0A1##null##onion\",\"instructions\":\"Boil.\",\"yield\":4,\"yieldunit\":\"null\",\"tags\":\"Soups\"}]}"),
                "Food Planner stew",
            };
            // Each .paprikarecipe entry is gzip-compressed JSON, so the Gzip output goes through
            // the byte overload of Zip.
            yield return new object[]
            {
                "button_ImportFile_FileNamePaprika", "Recipes.paprikarecipes",
                Zip(("Paprika soup.paprikarecipe", Gzip("{\"name\":\"Paprika soup\",\"ingredients\":\"1 onion\",\"directions\":\"Simmer.\",\"categories\":[\"Soups\"]}"))),
                "Paprika soup",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameRecetteTek", "Recipes.rtk",
                Zip(("recipes.json", Encoding.UTF8.GetBytes("[{\"title\":\"RecetteTek tart\",\"ingredients\":\"1 pastry\\n3 apples\",\"instructions\":\"Bake.\",\"keywords\":\"Desserts\",\"pictures\":[]}]"))),
                "RecetteTek tart",
            };
            // prepTime uses an ISO 8601 duration, where PT10M is ten minutes.
            yield return new object[]
            {
                "button_ImportFile_FileNameRecipeSage", "recipes.json",
                Encoding.UTF8.GetBytes("[{\"name\":\"RecipeSage salad\",\"recipeIngredient\":[\"1 lettuce\"],\"recipeInstructions\":[{\"text\":\"Toss.\"}],\"recipeCategory\":[\"Salads\"],\"comment\":[],\"image\":[],\"prepTime\":\"PT10M\"}]"),
                "RecipeSage salad",
            };
            // Ingredients sit in one string written in property-list text syntax, and the
            // directions hold HTML escaped as &lt;p&gt;.
            yield return new object[]
            {
                "button_ImportFile_FileNameYummySoup", "Recipes.ysr",
                Encoding.UTF8.GetBytes("<plist version=\"1.0\"><array><dict><key>name</key><string>YummySoup chowder</string>" +
                    "<key>ingredientsArray</key><string>(\n    {\n    name = corn;\n    quantity = \"2\";\n    measurement = cups;\n})</string>" +
                    "<key>directions</key><string>&lt;p&gt;Stir.&lt;/p&gt;</string><key>rating</key><integer>3</integer></dict></array></plist>"),
                "YummySoup chowder",
            };
        }
    }
}
