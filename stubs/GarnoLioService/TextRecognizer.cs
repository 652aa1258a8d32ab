// Part of the stand-in for the GarnoLio web service: the text recognition of its scan call,
// handed to Debian's tesseract-ocr (the tesseract command).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace GarnoLioService
{
    /// <summary>
    /// A word tesseract found, with its box in the photo's pixels and the line it belongs to.
    /// </summary>
    public class RecognizedWord
    {
        public string Text { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string LineKey { get; set; }
    }

    /// <summary>
    /// Runs `tesseract photo stdout tsv` on a photo and reads the words and their boxes.
    /// </summary>
    public static class TextRecognizer
    {
        public static bool IsAvailable => FindTesseract() != null;

        public static List<RecognizedWord> Recognize(byte[] photo)
        {
            var tesseract = FindTesseract() ?? throw new InvalidOperationException("tesseract is not installed (apt-get install tesseract-ocr)");
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, photo);
                var start = new ProcessStartInfo(tesseract) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
                start.ArgumentList.Add(file);
                start.ArgumentList.Add("stdout");
                start.ArgumentList.Add("tsv");
                using (var process = Process.Start(start))
                {
                    process.ErrorDataReceived += (s, e) => { };
                    process.BeginErrorReadLine();
                    var tsv = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        throw new InvalidOperationException("tesseract failed with exit code " + process.ExitCode);
                    }

                    return ParseTsv(tsv);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// The words' text in reading order, one line of the photo per line.
        /// </summary>
        public static string ToText(IEnumerable<RecognizedWord> words)
        {
            var text = new StringBuilder();
            foreach (var line in words.GroupBy(w => w.LineKey))
            {
                text.AppendLine(string.Join(" ", line.Select(w => w.Text)));
            }

            return text.ToString();
        }

        // Columns: level page_num block_num par_num line_num word_num left top width height conf text.
        private static List<RecognizedWord> ParseTsv(string tsv)
        {
            var words = new List<RecognizedWord>();
            foreach (var row in tsv.Split('\n').Skip(1))
            {
                var cells = row.TrimEnd('\r').Split('\t');
                if (cells.Length < 12 || cells[0] != "5" || string.IsNullOrWhiteSpace(cells[11]))
                {
                    continue;
                }

                words.Add(new RecognizedWord
                {
                    Text = cells[11].Trim(),
                    Left = int.Parse(cells[6], CultureInfo.InvariantCulture),
                    Top = int.Parse(cells[7], CultureInfo.InvariantCulture),
                    Width = int.Parse(cells[8], CultureInfo.InvariantCulture),
                    Height = int.Parse(cells[9], CultureInfo.InvariantCulture),
                    LineKey = cells[1] + "." + cells[2] + "." + cells[3] + "." + cells[4]
                });
            }

            return words;
        }

        private static string FindTesseract()
        {
            foreach (var folder in (Environment.GetEnvironmentVariable("PATH") ?? string.Empty).Split(Path.PathSeparator))
            {
                var candidate = Path.Combine(folder, "tesseract");
                if (folder.Length > 0 && File.Exists(candidate))
                {
                    return candidate;
                }
            }

            return null;
        }
    }
}
