/*
 * Builds in-memory test files for formats that arrive packed as archives, and holds the packing
 * helpers that the JSON and XML rows of this class also call. ArchiveFiles yields seven rows, and
 * each row's content comes from Zip, ArchiveCooknTable or RecipePadBackup. Zip turns named texts
 * or byte arrays into zip bytes, and Gzip compresses one UTF-8 string. RecipePadBackup writes a
 * SQLite file to the temp folder, zips it under Backup/ and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using GarnoLio.Core.DataModel.FileImporters;

namespace GarnoLio.Tests
{
    /// <summary>
    /// Files in other apps' export formats for the import buttons: button id name, file name,
    /// content and the title of the recipe it holds.
    /// </summary>
    public static partial class ImportFiles
    {
        public static IEnumerable<object[]> ArchiveFiles()
        {
            yield return new object[]
            {
                "button_ImportFile_FileNameBigOvenZip", "BigOven.zip",
                Zip(("Oven stew.html", "<html><body><!--@BOBEGIN--<RECIPE><TITLE>Oven stew</TITLE><INGREDIENTLINE><TEXTQTY>2</TEXTQTY><NAME>carrots</NAME></INGREDIENTLINE><INSTRUCTIONS>Stew them.</INSTRUCTIONS></RECIPE>@BOEND--></body></html>")),
                "Oven stew",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameChefTap", "ChefTap.zip",
                Zip(("Tap toast.txt", "Tap toast\n1 slice bread\n\nToast it.")),
                "Tap toast",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameCookBook", "CookBook.zip",
                Zip(("Book salad.html", "<html><body><h1 itemprop=\"name\">Book salad</h1><li itemprop=\"recipeIngredient\">1 lettuce</li><p itemprop=\"recipeInstruction\">Toss it.</p></body></html>")),
                "Book salad",
            };
            // The Cook'n export is a zip despite its .dvo name, with one .dsv table per entry.
            // Rows link by key: r1 appears in both recipe tables, ingredient i1 names food f1 and
            // ends with r1, and the description row names chapter c1. The unit and media tables
            // hold only the header.
            yield return new object[]
            {
                "button_ImportFile_FileNameCookn", "Cookn.dvo",
                Zip(
                    ("temp_recipe.dsv", ArchiveCooknTable("r1||||Boil them.||||2||||[null]||||0||||10||||10 min||||0||||[null]")),
                    ("temp_recipe_desc.dsv", ArchiveCooknTable("r1||||Cookn eggs||||Quick.||||c1||||1||||[null]||||[null]")),
                    ("temp_ingredient.dsv", ArchiveCooknTable("i1||||2||||2||||[null]||||[null]||||[null]||||f1||||[null]||||[null]||||1||||r1")),
                    ("temp_food.dsv", ArchiveCooknTable("f1||||egg||||eggs||||[null]||||[null]||||[null]")),
                    ("temp_unit.dsv", ArchiveCooknTable()),
                    ("temp_chapter.dsv", ArchiveCooknTable("c1||||Breakfast||||[null]||||[null]||||1||||[null]||||[null]")),
                    ("temp_media.dsv", ArchiveCooknTable())),
                "Cookn eggs",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameCopyMeThat", "CopyMeThat.zip",
                Zip(("recipes.html", "<html><body><div class=\"recipe\"><div id=\"name\">Copied soup</div><ul><li class=\"recipeIngredient\">1 leek</li></ul><ol><li class=\"instruction\">Simmer.</li></ol></div></body></html>")),
                "Copied soup",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNamePepperplate", "Pepperplate.zip",
                Zip(("Pepper rice.txt", "Title: Pepper rice\r\nYield: 2\r\nIngredients:\r\n1 cup rice\r\nInstructions:\r\nCook it.\r\n")),
                "Pepper rice",
            };
            yield return new object[]
            {
                "button_ImportFile_FileNameRecipePad", "RecipePad.rpbackup",
                RecipePadBackup(db =>
                {
                    // Rows are tied by key strings: group 10 points at recipe 1, ingredient 20
                    // points at group 10, and procedure 30 points at recipe 1.
                    db.Insert(new FileImporterRecipePad.RPRecipe { Z_PK = "1", ZNAME = "Pad pancakes" });
                    db.Insert(new FileImporterRecipePad.GroupedIngredients { Z_PK = "10", ZRECIPE = "1" });
                    db.Insert(new FileImporterRecipePad.Ingredients { Z_PK = "20", ZINDEXORDER = 1, ZINGREDIENTGROUP = "10", ZQUANTITY = "1", ZUNIT = "cup", ZINGREDIENT = "milk" });
                    db.Insert(new FileImporterRecipePad.Procedure { Z_PK = "30", ZINDEXORDER = 1, ZRECIPE = "1", ZINSTRUCTION = "Fry." });
                }),
                "Pad pancakes",
            };
        }

        /// <summary>
        /// A zip of the named text files, written as UTF-8.
        /// </summary>
        internal static byte[] Zip(params (string Name, string Text)[] files)
        {
            // Encodes each text as UTF-8, which GetBytes writes with no byte order mark, and hands
            // the pairs to the byte overload, so both overloads build the same archive layout.
            return Zip(Array.ConvertAll(files, f => (f.Name, Encoding.UTF8.GetBytes(f.Text))));
        }

        internal static byte[] Zip(params (string Name, byte[] Bytes)[] files)
        {
            using (var stream = new MemoryStream())
            {
                // leaveOpen is true so that disposing the archive, which writes the zip's central
                // directory, does not close the MemoryStream. The stream is read only after this
                // block ends, because before that point the archive is incomplete.
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var file in files)
                    {
                        // Entries are written in the given order, and each entry stream is closed
                        // before the next one is created, because Create mode allows only one open
                        // entry at a time.
                        using (var entry = zip.CreateEntry(file.Name).Open())
                        {
                            entry.Write(file.Bytes, 0, file.Bytes.Length);
                        }
                    }
                }

                return stream.ToArray();
            }
        }

        internal static byte[] Gzip(string text)
        {
            using (var stream = new MemoryStream())
            {
                // The GZipStream closes the MemoryStream when it is disposed, and that disposal
                // also flushes the final compressed block. ToArray still returns the buffer after
                // the stream is closed.
                using (var gzip = new GZipStream(stream, CompressionMode.Compress))
                {
                    var bytes = Encoding.UTF8.GetBytes(text);
                    gzip.Write(bytes, 0, bytes.Length);
                }

                return stream.ToArray();
            }
        }

        /// <summary>
        /// A Cook'n table: a header record, then the rows, each ended by the record marker.
        /// </summary>
        internal static string ArchiveCooknTable(params string[] rows)
        {
            // Each row gets the marker appended, so ArchiveCooknTable("a") gives header, marker,
            // "a", marker. Called with no rows, it gives just the header record.
            return "header!@#%^&*()" + string.Concat(Array.ConvertAll(rows, r => r + "!@#%^&*()"));
        }

        /// <summary>
        /// A Recipe Pad backup: a zip holding RPRecipes.sqlite with the importer's tables and the
        /// rows the caller inserts.
        /// </summary>
        internal static byte[] RecipePadBackup(Action<SQLite.SQLiteConnection> insertRows)
        {
            // A GUID in compact N form names the file, so separate calls write separate databases.
            var databasePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");
            using (var db = new SQLite.SQLiteConnection(databasePath))
            {
                // All seven tables are created before insertRows runs, so tables the caller leaves
                // empty, such as tags and photos here, still exist in the backup.
                db.CreateTable<FileImporterRecipePad.RPRecipe>();
                db.CreateTable<FileImporterRecipePad.GroupedIngredients>();
                db.CreateTable<FileImporterRecipePad.Ingredients>();
                db.CreateTable<FileImporterRecipePad.Procedure>();
                db.CreateTable<FileImporterRecipePad.RecipeTags>();
                db.CreateTable<FileImporterRecipePad.Tags>();
                db.CreateTable<FileImporterRecipePad.Photos>();
                insertRows(db);
            }

            // The connection has been disposed by this point, so the finished database file is
            // read. The entry path places it in a Backup folder inside the zip.
            var backup = Zip(("Backup/RPRecipes.sqlite", File.ReadAllBytes(databasePath)));
            File.Delete(databasePath);
            return backup;
        }
    }
}
