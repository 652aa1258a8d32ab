namespace GarnoLio.Core.DataModel.FileImporters
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using GarnoLio.Core.Common;

    /// <summary>
    /// A importer of AnyList recipes
    /// </summary>
    public class FileImporterAnyList
    {
        /// <summary>
        /// Gets the name for filetype of this importer
        /// </summary>
        public static string FileNameDescription
        {
            get
            {
                return FileImporter.FileNameDescription("AnyList", FileExtensions);
            }
        }

        /// <summary>
        /// Gets the file extensions supported by this importer
        /// </summary>
        public static List<string> FileExtensions
        {
            get
            {
                return new List<string>() { ".anylistrecipes" };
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
            AnyListRecipe anyListRecipe = new AnyListRecipe();
            // The low three bits of a protobuf key give the wire type; 2 means a length-delimited
            // body follows, anything else yields an empty recipe.
            int fieldType = ReadVarInt(fileStream) & 7;
            if (fieldType == 2)
            {
                int length = ReadVarInt(fileStream);
                // The outer body ends at this absolute position, so nested reads stop exactly at
                // its boundary.
                long maxPosition = fileStream.Position + length;

                while (fileStream.Position < maxPosition)
                {
                    // Depth starts at 1 so only top-level fields set the title and only fields 1
                    // and 7 at that level are descended into.
                    ProcessSubObject(fileStream, 1, anyListRecipe);
                }
            }

            // Always yields exactly one recipe, even if nothing was parsed.
            yield return ConvertToRecipe(anyListRecipe);
        }
        /// <summary>
        /// Convert the file into a recipe
        /// </summary>
        /// <param name="anyListRecipe">AnyList recipe to convert</param>
        /// <returns>An persistable recipe</returns>
        public static Recipe ConvertToRecipe(AnyListRecipe anyListRecipe)
        {
            Recipe recipe = new Recipe(){ Title = anyListRecipe.Title };
            // Each line is whitespace-cleaned before joining; an empty list gives an empty string.
            recipe.Ingredients = string.Join(Environment.NewLine, anyListRecipe.Ingredients.Select(s => s.CleanWhiteSpace()));
            recipe.Directions = string.Join(Environment.NewLine, anyListRecipe.Directions.Select(s => s.CleanWhiteSpace()));
            TryAddPhoto(recipe, anyListRecipe.Photo);
            FileImporter.CleanRecipeProperties(recipe);
            return recipe;
        }

        private static void TryAddPhoto(Recipe recipe, byte[] photoBytes)
        {
            // A null or unreadable photo makes ConvertPhoto return null, so the recipe is stored
            // without a photo.
            byte[] photo = FileImporter.RunSyncOrAsyncForImport(() => ConvertPhoto(photoBytes));
            if (photo != null)
            {
                recipe.AddPhoto(photo);
            }
        }

        private static async Task<byte[]> ConvertPhoto(byte[] photo)
        {
            try
            {
                var stream = new MemoryStream(photo);

                // Scale the image to reduce space in the persisted file
                return await ServiceLocator.ImageUtils.GetScaledImageFromStream(stream, 720);
            }
            catch (Exception)
            {
                // Don't add a photo if something goes wrong
                return null;
            }
        }

        /// <summary>
        /// Reads one field; the key is read as a single byte, so field numbers above 15 with wire
        /// type are only matched when the key fits in one byte.
        /// </summary>
        private static void ProcessSubObject(Stream stream, int depth, AnyListRecipe recipe)
        {
            // https://developers.google.com/protocol-buffers/docs/encoding
            int key = stream.ReadByte();
            if (key == -1)
            {
                throw new Exception("End of stream");
            }

            // Example: key 0x4A gives wire type 2 and field number 9, the photo.
            int fieldType = key & 7;
            int fieldNumber = key >> 3;

            // Fields 1 and 7 at the top level are nested messages; their contents are parsed one
            // level deeper.
            if ((depth == 1) && (fieldNumber == 1) && (fieldType == 2))
            {
                ParseSubObject(stream, depth, recipe);
                return;
            }

            if ((depth == 1) && (fieldNumber == 7) && (fieldType == 2))
            {
                ParseSubObject(stream, depth, recipe);
                return;
            }

            // Field 9 is taken as raw image bytes at any depth; a later one replaces an earlier
            // one.
            if ((fieldType == 2) && (fieldNumber == 9))
            {
                int length = ReadVarInt(stream);
                byte[] bytes = ReadBytes(stream, length);
                recipe.Photo = bytes;
                return;
            }

            // Field 16 drains the rest of the stream, which also ends every enclosing loop because
            // the position passes their limits.
            if ((fieldType == 2) && (fieldNumber == 16))
            {
                // stop reading
                while (stream.ReadByte() != -1)
                {
                }
                return;
            }

            // Wire type 0 is a varint value, which is read and skipped.
            if (fieldType == 0)
            {
                ReadVarInt(stream);
                return;
            }

            // Other length-delimited fields are decoded as UTF-8 and sorted by field number;
            // unmatched ones are dropped.
            if (fieldType == 2)
            {
                int length = ReadVarInt(stream);
                byte[] bytes = ReadBytes(stream, length);
                string str = Encoding.UTF8.GetString(bytes);

                // Field 2 is the title only at the top level; at any deeper level it is ignored.
                if ((fieldNumber == 2) && (depth == 1))
                {
                    recipe.Title = str;
                }

                // Field 1 as a string only reaches here below the top level, since the top-level
                // case is handled as a sub-object.
                if (fieldNumber == 1)
                {
                    recipe.Ingredients.Add(str);
                }

                if (fieldNumber == 8)
                {
                    recipe.Directions.Add(str);
                }

                return;
            }
        }

        /// <summary>
        /// Reads a length prefix and processes fields until the position passes that many bytes.
        /// </summary>
        private static void ParseSubObject(Stream stream, int depth, AnyListRecipe recipe)
        {
            int length = ReadVarInt(stream);
            long maxPosition = stream.Position + length;

            while (stream.Position < maxPosition)
            {
                ProcessSubObject(stream, depth + 1, recipe);
            }
        }

        private static byte[] ReadBytes(Stream stream, int length)
        {
            if (length < 0)
            {
                throw new Exception("Invalid length");
            }

            // Clamps to the bytes left so a length past the end returns a short array instead of
            // failing.
            long remaining = Math.Max(0, stream.Length - stream.Position);
            int count = (int)Math.Min(length, remaining);
            byte[] bytes = new byte[count];
            stream.Read(bytes, 0, count);
            return bytes;
        }

        /// <summary>
        /// Little-endian base-128 varint: 0xAC 0x02 gives 44 + (2 &lt;&lt; 7) = 300. Hitting end of
        /// stream mid-value throws.
        /// </summary>
        private static int ReadVarInt(Stream stream)
        {
            int n = 0;
            int sh = 0;
            while (true)
            {
                int b = stream.ReadByte();
                if (b == -1)
                {
                    throw new Exception("End of stream");
                }

                n |= (b & 127) << sh;
                if ((b & 128) == 0)
                {
                    break;
                }

                sh += 7;
            }

            return n;
        }

        /// <summary>
        /// A mutable AnyList recipe
        /// </summary>
        public class AnyListRecipe
        {
            /// <summary>
            /// Gets or sets title of the recipe
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// Gets or sets photo of the recipe
            /// </summary>
            public byte[] Photo { get; set; }
            
            /// <summary>
            /// Gets or sets ingredients of the recipe
            /// </summary>
            public List<string> Ingredients { get; set; } = new List<string>();

            /// <summary>
            /// Gets or sets directions of the recipe
            /// </summary>
            public List<string> Directions { get; set; } = new List<string>();
        }
    }
}
