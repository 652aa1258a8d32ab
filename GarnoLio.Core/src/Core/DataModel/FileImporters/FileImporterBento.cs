namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using ICSharpCode.SharpZipLib.Zip;
    using System.Xml.Linq;
    using GarnoLio.Core.Common;

    /// <summary>
    /// A importer of Bento recipes
    /// </summary>
    public class FileImporterBento
    {
        private static XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        /// <summary>
        /// Gets the name for filetype of this importer
        /// </summary>
        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription("Bento", FileExtensions);
            }
        }

        /// <summary>
        /// Gets the file extensions supported by this importer
        /// </summary>
        public static List<string> FileExtensions
        {
            get
            {
                return new List<string>() { ".xlsx" };
            }
        }

        /// <summary>
        /// Import recipes from file stream
        /// </summary>
        /// <param name="filename">File name</param>
        /// <param name="fileStream">File stream</param>
        /// <param name="GetFile">Callback to request another file by filename</param>
        /// <param name="loadPhotos">Flag indicating if photos should be imported</param>
        /// <param name="cancellationToken">Cancellation token for canceling mid-task</param>
        /// <returns>List of recipes recovered from the given folder</returns>
        public static IEnumerable<Recipe> ImportFromFileStream(string filename, Stream fileStream, Func<string, Task<MemoryStream>> GetFile, bool loadPhotos, CancellationToken cancellationToken)
        {
            // An .xlsx file is a zip; only the first worksheet and the shared-string table are
            // read.
            using (ZipFile zf = new ZipFile(fileStream))
            {
                var sheet = zf.GetEntry("xl/worksheets/sheet1.xml");
                var sheet1Xml = LoadXml(zf.GetInputStream(sheet));
                var strings = zf.GetEntry("xl/sharedStrings.xml");
                var stringsXml = LoadXml(zf.GetInputStream(strings));
                
                // Each shared string's index in this array matches the number stored in cells of
                // type "s".
                string[] sharedStrings = stringsXml.Root
                    .Elements(ns + "si")
                    .Select(e => e.Element(ns + "t") != null ? e.Element(ns + "t").Value : string.Concat(e.Elements(ns + "r").Select(r => r.Element(ns + "t")?.Value)))
                    .ToArray();
                
                // The first row holds column titles; data rows follow.
                XElement headerRowCells = sheet1Xml.Root.Element(ns + "sheetData").Elements(ns + "row").First();
                // Maps header text to column letters, ignoring case. The leading letters of the
                // reference are kept; a repeated header throws.
                Dictionary<string, string> colDict = headerRowCells.Elements(ns + "c").ToDictionary(c => GetInlineOrSharedStringValue(c, sharedStrings), c => new string(c.Attribute("r").Value.TakeWhile(char.IsLetter).ToArray()), StringComparer.OrdinalIgnoreCase);

                // Rows are read lazily, and rows with an empty title are skipped.
                foreach (var recipe in sheet1Xml.Root.Element(ns + "sheetData").Elements(ns + "row").Skip(1).WithCancellation(cancellationToken).Select(e => ConvertToRecipe(e, colDict, sharedStrings)).Where(r => !string.IsNullOrEmpty(r.Title)))
                {
                    yield return recipe;
                }
            }
        }

        /// <summary>
        /// Load an XML document without resolving external entities
        /// </summary>
        /// <param name="stream">Stream holding the XML</param>
        /// <returns>The loaded document</returns>
        private static XDocument LoadXml(Stream stream)
        {
            // DTDs are ignored and no resolver is set, so no external entities are fetched while
            // parsing.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var reader = XmlReader.Create(stream, settings))
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// Convert the file into a recipe
        /// </summary>
        /// <param name="element">File to convert</param>
        /// <param name="colDict">Dictionary containing Column Name, and Reference address</param>
        /// <param name="sharedStrings">A string complication of the sharedStrings XML file</param>
        /// <returns>An persistable recipe</returns>
        private static Recipe ConvertToRecipe(XElement element, Dictionary<string, string> colDict, string[] sharedStrings)
        {
            Recipe recipe = new Recipe();
            // The first header matching any alias is used, in sheet order, not alias order.
            recipe.Title = GetStringValue(element, GetColumn(colDict, "Dish", "Recipe Name"), sharedStrings); 
            recipe.Ingredients = GetStringValue(element, GetColumn(colDict, "Ingredients"), sharedStrings); 
            recipe.Directions =  GetStringValue(element, GetColumn(colDict, "Directions", "Procedure"), sharedStrings); 
            recipe.Notes = GetStringValue(element, GetColumn(colDict, "Notes", "Comments"), sharedStrings);
            recipe.Courses = new List<string>() { GetStringValue(element, GetColumn(colDict, "Category"), sharedStrings) };
            // Yield or Serves wins when non-empty; otherwise Servings is used.
            recipe.ServingSize = !string.IsNullOrEmpty(GetStringValue(element, GetColumn(colDict, "Yield", "Serves"), sharedStrings)) ? GetStringValue(element, GetColumn(colDict, "Yield", "Serves"), sharedStrings) : GetStringValue(element, GetColumn(colDict, "Servings"), sharedStrings); 
            recipe.PreparationTime = GetStringValue(element, GetColumn(colDict, "Preparation Time"), sharedStrings).ParseTime(); 
            recipe.CookingTime = GetStringValue(element, GetColumn(colDict, "Cooking Time"), sharedStrings).ParseTime(); 
            // A non-numeric or missing rating becomes 0.
            recipe.Rating = GetIntValue(element, GetColumn(colDict, "Rating"), sharedStrings);
            
            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }

        /// <summary>
        /// Get the letter (ex. A, B, C, etc) for the specified Columns
        /// </summary>
        /// <param name="colDict">Dictionary containing Column Name, and Reference addres</param>
        /// <param name="v">Array containing the names to search for</param>
        private static string GetColumn(Dictionary<string, string> colDict, params string[] v)
        {
            // Returns null when no header matches, which the value readers turn into an empty
            // string.
            return colDict.FirstOrDefault(d => v.Contains(d.Key)).Value;
        }

        /// <summary>
        /// Get the string value for the element
        /// </summary>
        private static string GetStringValue(XElement element, string column, string[] sharedStrings)
        {
            // Matches by the column letters of the cell reference, such as "B" against "B12";
            // cells absent from a row give an empty string.
            return column != null ? GetInlineOrSharedStringValue(element.Elements(ns + "c").Where(n => new string(n.Attribute("r").Value.TakeWhile(char.IsLetter).ToArray()) == column).FirstOrDefault(), sharedStrings) : string.Empty;
        }

        /// <summary>
        /// Get the integer value for the element
        /// </summary>
        private static int GetIntValue(XElement element, string column, string[] sharedStrings)
        {
            int.TryParse(column != null ? GetInlineOrSharedStringValue(element.Elements(ns + "c").Where(n => new string(n.Attribute("r").Value.TakeWhile(char.IsLetter).ToArray()) == column).FirstOrDefault(), sharedStrings) : string.Empty, out int value);
            return value;
        }

        /// <summary>
        /// Get the value of the string based on the sharedString
        /// </summary>
        private static string GetInlineOrSharedStringValue(XElement e, string[] sharedStrings)
        {
            if (e == null)
            {
                return string.Empty;
            }

            // Inline strings carry their text inside the cell instead of through the shared table.
            if (e.Attribute("t")?.Value == "inlineStr")
            {
                return e.Element(ns + "is").Element(ns + "t").Value;
            }
            
            if (e.Attribute("t")?.Value == "s")
            {
                // The cell value is an index into the shared strings; an index out of range
                // throws.
                return sharedStrings[Convert.ToInt32(e.Element(ns + "v").Value)];
            }
            
            // Numbers and other plain values are returned as their raw text.
            if (e.Element(ns + "v") != null)
            {
                return e.Element(ns + "v").Value;
            }

            return string.Empty;
        }
    }
}
