// Part of the stand-in for the GarnoLio web service: the text recognition of its scan call,
// handed to Debian's tesseract-ocr (the tesseract command).
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace GarnoLioService
{
    /// <summary>
    /// Runs tesseract on a photo: with automatic page segmentation and orientation for its text,
    /// and with orientation detection alone for the angle the text was found at.
    /// </summary>
    public static class TextRecognizer
    {
        public static bool IsAvailable => FindTesseract() != null;

        /// <summary>
        /// The photo's text, and its orientation in degrees clockwise (0 when tesseract can't tell).
        /// </summary>
        public static (string Text, int OrientationDegrees) Recognize(byte[] photo)
        {
            var file = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(file, photo);
                var text = Run(file, "1", true);
                var osd = Run(file, "0", false);
                var orientation = Regex.Match(osd ?? string.Empty, @"Orientation in degrees:\s*(\d+)");
                return (text, orientation.Success ? int.Parse(orientation.Groups[1].Value) : 0);
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static string Run(string file, string pageSegmentationMode, bool mustSucceed)
        {
            var tesseract = FindTesseract() ?? throw new InvalidOperationException("tesseract is not installed (apt-get install tesseract-ocr)");
            var start = new ProcessStartInfo(tesseract) { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var argument in new[] { file, "stdout", "--psm", pageSegmentationMode })
            {
                start.ArgumentList.Add(argument);
            }

            using (var process = Process.Start(start))
            {
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    if (mustSucceed)
                    {
                        throw new InvalidOperationException("tesseract failed with exit code " + process.ExitCode);
                    }

                    return null;
                }

                return output;
            }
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
