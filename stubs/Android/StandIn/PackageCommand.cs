// Part of the stand-in for the device: the work of its graphics libraries handed to the commands of
// served Debian packages (poppler-utils for PDF pages, netpbm for cutting images).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Android.StandIn
{
    /// <summary>
    /// Runs a package's command with bytes on its standard input and gives back its standard output.
    /// </summary>
    internal static class PackageCommand
    {
        public static byte[] Run(string command, string package, byte[] input, params string[] arguments)
        {
            var start = new ProcessStartInfo(command) { RedirectStandardInput = input != null, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            foreach (var argument in arguments)
            {
                start.ArgumentList.Add(argument);
            }

            Process process;
            try
            {
                process = Process.Start(start);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                throw new InvalidOperationException(command + " is missing: apt-get install " + package);
            }

            using (process)
            using (var output = new MemoryStream())
            {
                var error = process.StandardError.ReadToEndAsync();
                var writing = input == null ? Task.CompletedTask : Task.Run(() =>
                {
                    process.StandardInput.BaseStream.Write(input, 0, input.Length);
                    process.StandardInput.Close();
                });
                process.StandardOutput.BaseStream.CopyTo(output);
                writing.Wait();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(command + " failed: " + error.Result.Trim());
                }
                return output.ToArray();
            }
        }
    }
}
