// Stand-in for the GarnoLio web service (accounts, sync, scan and extract, Alexa skill link),
// which can't be had here. Start: dotnet run --project stubs/GarnoLioService -- <port>
// [--token-lifetime <seconds>] [--batch <items>] [--data <file>] [--alexa-skill-url <url>]
using System;
using System.Threading;

namespace GarnoLioService
{
    /// <summary>
    /// Reads the command line and serves on 127.0.0.1 until stopped with Ctrl+C.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out int port))
            {
                Console.Error.WriteLine("usage: GarnoLioService <port> [--token-lifetime <seconds>] [--batch <items>] [--data <file>] [--alexa-skill-url <url>]");
                return 2;
            }

            var options = new ServiceOptions { Port = port };
            for (int i = 1; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--token-lifetime": options.TokenLifetime = TimeSpan.FromSeconds(int.Parse(args[i + 1])); break;
                    case "--batch": options.BatchSize = int.Parse(args[i + 1]); break;
                    case "--data": options.DataFile = args[i + 1]; break;
                    case "--alexa-skill-url": options.AlexaSkillUrl = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }

            using (var server = new GarnoLioServer(options))
            {
                server.Start();
                Console.WriteLine("GarnoLio service on " + server.BaseAddress);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }

            return 0;
        }
    }
}
