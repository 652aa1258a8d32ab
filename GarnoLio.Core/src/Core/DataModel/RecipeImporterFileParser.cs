namespace GarnoLio.Core.DataModel
{
    using GarnoLio.Core.Common;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;

    public class RecipeImporterFileParser
    {
        private static readonly XNamespace ns = "http://schemas.openxps.org/oxps/v1.0";
        private const string unicodeStringAttribute = "UnicodeString";
        private const string fontUriAttribute = "FontUri";

        public static Recipe ParseRecipeFromXpsFile(List<MemoryStream> pageStreams, byte[] image, Recipe recipe)
        {
            // Any exception stops parsing and is swallowed. Fields set before the failure stay on
            // the recipe. For example, a Glyphs element without a UnicodeString or Fill attribute
            // throws on .Value.
            try
            {
                // Load XPS FixedPage data.
                List<XElement> nodes = new List<XElement>();
                foreach (MemoryStream pageStream in pageStreams)
                {
                    // Each stream is rewound before loading, so a stream left at its end after
                    // being written can still be read from the start.
                    pageStream.Position = 0;
                    XDocument fpDocument = XDocument.Load(pageStream);
                    // Glyphs from all pages go into one list in page order. The header searches
                    // and sections below rely on that order.
                    nodes.AddRange(fpDocument.Descendants(ns + "Glyphs"));
                }

                // Title should be the first node.
                XElement titleNode = nodes.FirstOrDefault();
                if (titleNode != null)
                {
                    // FirstOrDefault gives null on an empty list, so a document without Glyphs
                    // leaves every field untouched.
                    recipe.Title = titleNode.Attribute(unicodeStringAttribute).Value;
                }

                // Try to find Makes header section for serving size data.
                XElement makesNode = nodes.FirstOrDefault(n => n.Attribute(unicodeStringAttribute).Value == "Makes");
                if (makesNode != null)
                {
                    // Should be the next element after the Makes node.
                    XElement servingSizeNode = nodes
                        .SkipWhile(n => n != makesNode)
                        .Skip(1)
                        .FirstOrDefault();

                    if (servingSizeNode != null)
                    {
                        string servingSizeString = servingSizeNode.Attribute(unicodeStringAttribute).Value;
                        // Serving size string starts with ": ".
                        recipe.ServingSize = servingSizeString.Substring(2);
                    }
                }

                // Try to find Prep Time header section to get preparation time.
                XElement prepTimeHeaderNode = nodes.FirstOrDefault(n => n.Attribute(unicodeStringAttribute).Value == "Prep Time");
                if (prepTimeHeaderNode != null)
                {
                    // Preparation time should be the next element after the Prep Time node.
                    XElement prepTimeNode = nodes
                        .SkipWhile(n => n != prepTimeHeaderNode)
                        .Skip(1)
                        .FirstOrDefault();

                    if (prepTimeNode != null)
                    {
                        string preparationTime = prepTimeNode.Attribute(unicodeStringAttribute).Value;
                        recipe.PreparationTime = Utils.ParseTime(preparationTime);
                    }
                }

                // Try to find Total Time header section to get cooking time.
                XElement totalTimeHeaderNode = nodes.FirstOrDefault(n => n.Attribute(unicodeStringAttribute).Value == "Total Time");
                if (totalTimeHeaderNode != null)
                {
                    // Cooking time should be the next element after the Total Time node.
                    XElement totalTimeNode = nodes
                        .SkipWhile(n => n != totalTimeHeaderNode)
                        .Skip(1)
                        .FirstOrDefault();

                    if (totalTimeNode != null)
                    {
                        string cookingTime = totalTimeNode.Attribute(unicodeStringAttribute).Value;
                        recipe.CookingTime = Utils.ParseTime(cookingTime);
                    }
                }

                // Try to find Ingredients Header.
                XElement ingredientsHeaderNode = nodes.FirstOrDefault(n => n.Attribute(unicodeStringAttribute).Value == "Ingredients" && n.Attribute("Fill").Value == "#000000");

                // Try to find Steps header.
                List<XElement> stepHeaderNodes = nodes.Where(n => n.Attribute(unicodeStringAttribute).Value == "Steps" && n.Attribute("Fill").Value == "#000000").ToList();

                // Try to find Notes Header, which is not required.
                XElement notesHeaderNode = nodes.FirstOrDefault(n => n.Attribute(unicodeStringAttribute).Value == "Notes" && n.Attribute("Fill").Value == "#000000");

                // Find the last node belonging to ingredients section.
                // If Steps section exists, should be the last node next to the Steps node.
                // A recipe may have the Steps section located before the Ingredients section.
                XElement stepsStartNode = null;
                if (stepHeaderNodes.Any())
                {
                    // This recipe has more than one step sections,
                    // Which is usually the case when a recipe flow continues to a new page.
                    stepsStartNode = stepHeaderNodes.Count() > 1 ? 
                        nodes[nodes.IndexOf(stepHeaderNodes[0])-1]
                        : stepHeaderNodes[0];
                }

                XElement ingredientLastNode;
                if (stepsStartNode != null)
                {
                    // Step section exists and it should be right after the ingredients section.
                    ingredientLastNode = nodes[nodes.IndexOf(stepsStartNode)];
                }
                else if (notesHeaderNode != null)
                {
                    // if step section does not exist, try to find notes section.
                    ingredientLastNode = nodes[nodes.IndexOf(notesHeaderNode)];
                }
                else
                {
                    // if neither exists, use the last element in the file.
                    ingredientLastNode = nodes[nodes.Count - 1];
                }

                // Build the Ingredients lines.
                var ingredientsNodes = nodes
                    .SkipWhile(n => n != ingredientsHeaderNode)
                    .Skip(1)
                    .TakeWhile(n => n != ingredientLastNode);
                
                List<string> ingredientLines = ParseIngredientsAndNotes(ingredientsNodes);
                recipe.Ingredients = Utils.ConvertListToSeparateLines(ingredientLines);

                // The final line of a recipe should always be in Notes section.
                XElement stepsLastNode = notesHeaderNode != null ? nodes[nodes.IndexOf(notesHeaderNode)] : nodes[nodes.Count - 1];

                // When stepsStartNode is null, SkipWhile never matches and the directions are
                // empty. Every "Steps" glyph is removed, including repeated headers on later
                // pages.
                var directionNodes = nodes
                    .SkipWhile(n => n != stepsStartNode)
                    .TakeWhile(n => n != stepsLastNode)
                    .Where(n => n.Attribute(unicodeStringAttribute).Value != "Steps");

                // Build the Directions lines.
                List<string> directionLines = new List<string>();
                // Hold current line.
                string currentLine = string.Empty;
                // Font uri of last node.
                string fontUri = string.Empty;
                foreach (var node in directionNodes)
                {
                    string unicode = node.Attribute(unicodeStringAttribute).Value;
                    // A step number always starts a new line, as does a change of FontUri. The
                    // first node always differs from the empty fontUri, but an empty currentLine
                    // is never added.
                    if (IsStepNumber(unicode) || node.Attribute(fontUriAttribute).Value != fontUri)
                    {
                        // When a line's font or format has changed, create a new line.
                        if (!string.IsNullOrEmpty(currentLine))
                        {
                            directionLines.Add(currentLine);
                            currentLine = string.Empty;
                        }
                    }

                    // With "1." followed by "Mix" in one font, this builds the line "1. Mix".
                    currentLine += unicode;

                    if (IsStepNumber(unicode))
                    {
                        // Add a space after a step number.
                        currentLine += " ";
                    }

                    fontUri = node.Attribute(fontUriAttribute).Value;
                }

                // Append any remaining line.
                if (!string.IsNullOrEmpty(currentLine))
                {
                    directionLines.Add(currentLine);
                }

                recipe.Directions = Utils.ConvertListToSeparateLines(directionLines);

                // Build the Notes lines.
                var notesLastNode = nodes[nodes.Count - 1];
                // This drops the last element of the document. If notesHeaderNode is null, the
                // notes come out empty.
                var notesNodes = nodes
                    .SkipWhile(n => n != notesHeaderNode)
                    .Skip(1)
                    .TakeWhile(n => n != notesLastNode);

                List<string> notesLines = ParseIngredientsAndNotes(notesNodes);
                recipe.Notes = Utils.ConvertListToSeparateLines(notesLines);

                // Add the recipe image.
                recipe.Photo = image;
            }
            catch
            {
            }

            // The recipe argument is filled in place, and this method always returns null.
            return null;
        }

        /// <summary>
        /// Parse a list of XPS Fixed Page Glyphs into ingredient or notes lines.
        /// </summary>
        private static List<string> ParseIngredientsAndNotes(IEnumerable<XElement> ingredientNodes)
        {
            List<string> lines = new List<string>();
            // Hold current line.
            string currentLine = string.Empty;
            // Font uri of last node.
            string fontUri = string.Empty;
            foreach (var node in ingredientNodes)
            {
                string unicode = node.Attribute(unicodeStringAttribute).Value;
                // A bullet glyph ends the current line and is itself dropped. A FontUri change
                // also splits lines, so runs of one font in one bullet item become separate lines.
                if (unicode == "•" || node.Attribute(fontUriAttribute).Value != fontUri)
                {
                    // When a line's font or format has changed, create a new line.
                    if (!string.IsNullOrEmpty(currentLine))
                    {
                        lines.Add(currentLine);
                        currentLine = string.Empty;
                    }
                }

                if (unicode != "•")
                {
                    currentLine += unicode;
                }

                fontUri = node.Attribute(fontUriAttribute).Value;
            }

            // Append any remaining line.
            if (!string.IsNullOrEmpty(currentLine))
            {
                lines.Add(currentLine);
            }
            // The returned lines are in glyph order, and the list is empty when the input has no
            // text.
            return lines;
        }

        /// <summary>
        /// Decide whether a Unicode is a step number denoting a step.
        /// Step number can be 1. 2. 3. 4., 2342. etc.
        /// </summary>
        private static bool IsStepNumber(string s)
        {
            int num;
            // A trailing dot plus an integer is needed. "12." is a step number, while "." trims to
            // "" and fails. TrimEnd removes every dot, so "3.." also passes, as does "-3.".
            // Numbers beyond the int range fail.
            return (s.EndsWith(".") && int.TryParse(s.TrimEnd('.'), out num));
        }
    }
}
