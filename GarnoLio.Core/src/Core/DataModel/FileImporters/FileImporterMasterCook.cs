/*
 * Reads recipe exports in two layouts, XML and plain text, into Recipe objects.
 * ImportFromFileStream reads the whole stream as text and picks the layout. For XML, each RcpE
 * element goes through ConvertMx2Recipe. For text, SplitMxpRecipes cuts the lines into one block
 * per recipe, and ConvertMxpRecipe walks each block with a small state counter. Both converters
 * finish with FileImporterHelper.Cleaned, and null results are dropped. XDocument.Parse and
 * SplitMxpRecipes run at call time, so a bad document or a missing recipe throws from the call
 * itself, while conversion only happens as the caller enumerates.
 */
namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    /// <summary>
    /// MasterCook's exports: .mx2 XML (an mx2 root with one RcpE element per recipe) and .mxp
    /// text (each recipe under a "*  Exported from  MasterCook  *" line, ending at a line of
    /// "- - - -").
    /// </summary>
    public class FileImporterMasterCook
    {
        /// <summary>
        /// Only the line's opening is tested: optional indent, an asterisk, "Exported from", then
        /// the program name in any case; the rest of the banner line is ignored.
        /// </summary>
        private static readonly Regex MxpRecipeStart = new Regex(@"^\s*\*\s*Exported from\s+MasterCook", RegexOptions.IgnoreCase);
        /// <summary>
        /// Needs at least four dash-space pairs after an optional indent, so "- - - - -" matches,
        /// while "- - -" or four dashes with no trailing space do not.
        /// </summary>
        private static readonly Regex MxpRecipeEnd = new Regex(@"^\s*(- ){4,}");
        /// <summary>
        /// The ruler under the ingredient column titles: eight dashes, whitespace, then twelve
        /// dashes, e.g. "--------  ------------".
        /// </summary>
        private static readonly Regex MxpIngredientsRuler = new Regex(@"^-{8}\s+-{12}");
        /// <summary>
        /// Captures only the first non-space token after the colon, so "Serving Size  : 4 to 6"
        /// yields "4".
        /// </summary>
        private static readonly Regex MxpServingSize = new Regex(@"Serving Size\s*:\s*(\S+)", RegexOptions.IgnoreCase);
        private static readonly Regex MxpPreparationTime = new Regex(@"Preparation Time\s*:\s*(\S+)", RegexOptions.IgnoreCase);

        public static string FileNameDescription => FileImporter.FileNameDescription("MasterCook", FileExtensions);

        /// <summary>
        /// A new list is built on each access, so a caller changing it affects no other caller.
        /// </summary>
        public static List<string> FileExtensions => new List<string> { ".mx2", ".mxp" };

        /// <summary>
        /// Text beginning with "&lt;" is read as .mx2, any other as .mxp; text holding neither
        /// format's recipes is refused with an exception.
        /// </summary>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            var text = FileImporterHelper.ReadText(fileStream);
            // Leading whitespace is trimmed before the test, so an indented XML declaration still
            // counts as XML. Recipes are found at any depth of the XML tree.
            var recipes = text.TrimStart().StartsWith("<")
                ? XDocument.Parse(text).Descendants("RcpE").Select(ConvertMx2Recipe)
                : SplitMxpRecipes(text).Select(ConvertMxpRecipe);

            // Cleaned can return null, and those recipes are skipped here.
            return recipes.WithCancellation(cancellationToken).Where(r => r != null);
        }

        private static Recipe ConvertMx2Recipe(XElement node)
        {
            // A missing PrpT element or elapsed attribute reaches ParseMinutes as null, through
            // the null-conditional and the string cast.
            var preparationTime = FileImporterHelper.ParseMinutes((string)node.Element("PrpT")?.Attribute("elapsed"));
            var totalTime = FileImporterHelper.ParseMinutes((string)node.Element("TTim")?.Attribute("elapsed"));

            // CookingTime is the total minus the preparation time, floored at zero: total 90 and
            // preparation 30 give 60, while total 20 and preparation 30 give 0. Each IngR becomes
            // JoinWords of qty, unit and name, followed by ", " and the IPrp text when that
            // element exists. Source falls back to AltS's source attribute when Srce is absent.
            var recipe = new Recipe
            {
                Title = (string)node.Attribute("name"),
                ServingSize = (string)node.Element("Serv")?.Attribute("qty"),
                PreparationTime = preparationTime,
                CookingTime = totalTime > preparationTime ? totalTime - preparationTime : 0,
                Categories = node.Descendants("CatT").Select(c => c.Value).ToList(),
                Ingredients = FileImporterHelper.JoinLines(node.Elements("IngR").Select(i => FileImporterHelper.JoinWords((string)i.Attribute("qty"), (string)i.Attribute("unit"), (string)i.Attribute("name")) + (i.Element("IPrp") != null ? ", " + i.Element("IPrp").Value : string.Empty))),
                Directions = FileImporterHelper.JoinLines(node.Descendants("DirT").Select(d => d.Value)),
                Notes = (string)node.Element("Natn"),
                Source = (string)node.Element("Srce") ?? (string)node.Element("AltS")?.Attribute("source"),
            };

            return FileImporterHelper.Cleaned(recipe);
        }

        /// <summary>
        /// Lines before the first start line are dropped, because LastOrDefault is still null. The
        /// start line itself is never kept. The end line and anything after it stay in the current
        /// block until the next start line; ConvertMxpRecipe reads those trailing lines as notes.
        /// </summary>
        private static List<List<string>> SplitMxpRecipes(string text)
        {
            var recipes = new List<List<string>>();
            foreach (var line in FileImporterHelper.SplitLines(text))
            {
                if (MxpRecipeStart.IsMatch(line))
                {
                    recipes.Add(new List<string>());
                }
                else
                {
                    recipes.LastOrDefault()?.Add(line);
                }
            }

            // Text with no start line at all is refused.
            if (!recipes.Any())
            {
                throw new InvalidDataException("No MasterCook recipe found");
            }

            return recipes;
        }

        /// <summary>
        /// The first line is the title, labelled lines follow, then the ingredients below their
        /// ruler up to a blank line, then the directions up to the end line; a NOTES line after
        /// it starts the notes.
        /// </summary>
        private static Recipe ConvertMxpRecipe(List<string> lines)
        {
            // The first non-blank line, trimmed, is the title; a block of only blank lines leaves
            // the title null.
            var recipe = new Recipe { Title = lines.FirstOrDefault(l => !string.IsNullOrWhiteSpace(l))?.Trim() };
            var ingredients = new List<string>();
            var directions = new List<string>();
            var notes = new List<string>();
            // The state runs 0 for header lines, 1 for ingredients, 2 for directions and 3 for
            // notes, and it never goes back.
            var part = 0;

            // Leading blank lines and the title line are skipped, so the walk starts on the first
            // labelled line.
            foreach (var line in lines.SkipWhile(l => string.IsNullOrWhiteSpace(l)).Skip(1))
            {
                if (part == 0)
                {
                    // Each header line is tested for all three labels. A field keeps its earlier
                    // value when its pattern misses, so a later line only overrides a value when
                    // it matches.
                    var servingSize = MxpServingSize.Match(line);
                    var preparationTime = MxpPreparationTime.Match(line);
                    var categories = FileImporterHelper.LabelValue(line, "Categories");
                    recipe.ServingSize = servingSize.Success ? servingSize.Groups[1].Value : recipe.ServingSize;
                    recipe.PreparationTime = preparationTime.Success ? FileImporterHelper.ParseMinutes(preparationTime.Groups[1].Value) : recipe.PreparationTime;
                    // Categories sit in columns separated by two or more spaces: "Main Dish  Beef"
                    // gives "Main Dish" and "Beef".
                    recipe.Categories = categories != null ? Regex.Split(categories, @"\s{2,}").ToList() : recipe.Categories;
                    // The ruler line only switches the state; neither it nor any other header line
                    // is kept as text.
                    part = MxpIngredientsRuler.IsMatch(line) ? 1 : 0;
                }
                else if (part == 1)
                {
                    // The blank line that ends the list is still added after CleanWhiteSpace, and
                    // then the state moves to directions. " -- " turns "1 onion -- chopped" into
                    // "1 onion, chopped".
                    part = string.IsNullOrWhiteSpace(line) ? 2 : 1;
                    ingredients.Add(Utils.CleanWhiteSpace(line).Replace(" -- ", ", "));
                }
                else if (part == 2 && MxpRecipeEnd.IsMatch(line))
                {
                    // The end line itself is dropped. In the last branch, each later line becomes
                    // a note, and each line in state 2 becomes a direction; in both cases a line
                    // carrying a NOTES label contributes only its value.
                    part = 3;
                }
                else
                {
                    (part == 2 ? directions : notes).Add(FileImporterHelper.LabelValue(line, "NOTES") ?? line);
                }
            }

            recipe.Ingredients = FileImporterHelper.JoinLines(ingredients);
            recipe.Directions = FileImporterHelper.JoinLines(directions);
            recipe.Notes = FileImporterHelper.JoinLines(notes);

            return FileImporterHelper.Cleaned(recipe);
        }
    }
}
