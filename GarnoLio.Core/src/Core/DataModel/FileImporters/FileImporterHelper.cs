namespace GarnoLio.Core.DataModel.FileImporters
{
    using GarnoLio.Core.Common;
    using ICSharpCode.SharpZipLib.Zip;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Reading shared by the importers of other apps' export files: zip entries, text in the
    /// encodings those apps write, labelled lines, times, photos and the last clean-up of a recipe.
    /// </summary>
    public static class FileImporterHelper
    {
        private static readonly Regex LineBreak = new Regex(@"\r\n|\r|\n");

        /// <summary>
        /// The files of a zip whose names end in one of the extensions (every file when none are
        /// given), in archive order, each read whole. A stream that is no zip, or a zip with none of those files, throws.
        /// </summary>
        public static List<KeyValuePair<string, byte[]>> ReadZipFiles(Stream zipStream, params string[] extensions)
        {
            var files = new List<KeyValuePair<string, byte[]>>();

            using (var zipFile = new ZipFile(zipStream))
            {
                foreach (ZipEntry zipEntry in zipFile)
                {
                    if (zipEntry.IsFile && (extensions.Length == 0 || extensions.Any(e => zipEntry.Name.EndsWith(e, StringComparison.OrdinalIgnoreCase))))
                    {
                        files.Add(new KeyValuePair<string, byte[]>(zipEntry.Name, ReadZipFile(zipFile, zipEntry.Name)));
                    }
                }
            }

            if (extensions.Length > 0 && !files.Any())
            {
                throw new InvalidDataException("The zip holds no " + string.Join(" or ", extensions) + " file");
            }

            return files;
        }

        /// <summary>
        /// The bytes of the zip entry of that name, or null when the zip has none.
        /// </summary>
        public static byte[] ReadZipFile(ZipFile zipFile, string name)
        {
            var zipEntry = zipFile.GetEntry(name);
            if (zipEntry == null)
            {
                return null;
            }

            using (var memory = new MemoryStream())
            {
                zipFile.GetInputStream(zipEntry).CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// Text as UTF-8 (a byte order mark names another Unicode encoding); bytes that are no
        /// UTF-8 are read as Latin-1, as older desktop apps wrote them.
        /// </summary>
        public static string ReadText(byte[] bytes)
        {
            using (var reader = new StreamReader(new MemoryStream(bytes), new UTF8Encoding(false, true), true))
            {
                try
                {
                    return reader.ReadToEnd();
                }
                catch (DecoderFallbackException)
                {
                    return Encoding.Latin1.GetString(bytes);
                }
            }
        }

        public static string ReadText(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return ReadText(memory.ToArray());
            }
        }

        public static string[] SplitLines(string text)
        {
            return LineBreak.Split(text ?? string.Empty);
        }

        /// <summary>
        /// The lines trimmed, blank ones dropped, one per line.
        /// </summary>
        public static string JoinLines(IEnumerable<string> lines)
        {
            return string.Join(Environment.NewLine, (lines ?? Enumerable.Empty<string>()).Where(l => !string.IsNullOrWhiteSpace(l)).Select(l => l.Trim()));
        }

        /// <summary>
        /// The non-empty parts joined by single spaces; ("2", "", "cups", "flour") gives "2 cups flour".
        /// </summary>
        public static string JoinWords(params string[] parts)
        {
            return string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
        }

        /// <summary>
        /// Minutes of an ISO 8601 duration ("PT1H30M") or of free text ("1 hr 30 mins", "1:30",
        /// "45").
        /// </summary>
        public static int ParseMinutes(string time)
        {
            var minutes = Utils.ParseXMLDuration(time);
            return minutes > 0 ? minutes : Utils.ParseTime(time);
        }

        /// <summary>
        /// The value after "label:" on a line that starts with that label, case and spaces
        /// before the colon ignored ("Categories    : Soups" gives "Soups"), or null.
        /// </summary>
        public static string LabelValue(string line, string label)
        {
            var match = Regex.Match(line, @"^\s*" + Regex.Escape(label) + @"\s*:(.*)$", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value.Trim() : null;
        }

        /// <summary>
        /// Reads a recipe written as "Label: value" lines, where a line of only "Label:" for one
        /// of the section labels starts a section that holds the lines after it.
        /// </summary>
        public static LabelledText ReadLabelledText(IEnumerable<string> lines, params string[] sectionLabels)
        {
            var labelledText = new LabelledText();
            List<string> section = null;

            foreach (var line in lines)
            {
                var label = sectionLabels.FirstOrDefault(l => line.Trim().Equals(l + ":", StringComparison.OrdinalIgnoreCase));
                var colon = line.IndexOf(':');
                if (label != null)
                {
                    section = labelledText.Sections[label] = new List<string>();
                }
                else if (section != null)
                {
                    section.Add(line);
                }
                else if (colon > 0)
                {
                    labelledText.Values[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }

            return labelledText;
        }

        public class LabelledText
        {
            public Dictionary<string, string> Values { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public Dictionary<string, List<string>> Sections { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

            /// <summary>
            /// The first non-blank value of the labels, or null.
            /// </summary>
            public string Value(params string[] labels)
            {
                return labels.Select(l => Values.GetValueOrDefault(l)).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
            }

            public string Section(string label)
            {
                return JoinLines(Sections.GetValueOrDefault(label));
            }
        }

        /// <summary>
        /// Adds a photo scaled to 720 as the other importers do; a photo that can't be read is
        /// left out, so it never stops the import.
        /// </summary>
        public static void AddPhoto(Recipe recipe, byte[] photo)
        {
            if (photo == null || photo.Length == 0)
            {
                return;
            }

            try
            {
                var scaled = FileImporter.RunSyncOrAsyncForImport(() => ServiceLocator.ImageUtils.GetScaledImageFromStream(new MemoryStream(photo), 720));
                if (scaled != null)
                {
                    recipe.AddPhoto(scaled);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a photo kept in the file as base64 text; text that is no base64 adds nothing.
        /// </summary>
        public static void AddBase64Photo(Recipe recipe, string photo)
        {
            var bytes = new byte[photo?.Length ?? 0];
            if (Convert.TryFromBase64String(photo ?? string.Empty, bytes, out var length))
            {
                AddPhoto(recipe, bytes.Take(length).ToArray());
            }
        }

        public static void AddPhotoFromUrl(Recipe recipe, string imageUrl)
        {
            if (Utils.IsValidHttpUrl(imageUrl))
            {
                var photo = FileImporter.ConvertPhotoFromUrlSyncOrAsync(imageUrl);
                if (photo != null)
                {
                    recipe.AddPhoto(photo);
                }
            }
        }

        /// <summary>
        /// The recipe cleaned as every import is; null when it has no title, so callers skip it.
        /// </summary>
        public static Recipe Cleaned(Recipe recipe)
        {
            FileImporter.CleanRecipeProperties(recipe);
            return string.IsNullOrEmpty(recipe.Title) ? null : recipe;
        }
    }
}
