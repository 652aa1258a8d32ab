// Part of the stand-in for the GarnoLio web service: its settings.
using System;

namespace GarnoLioService
{
    /// <summary>
    /// Port on 127.0.0.1, bearer token lifetime, most server items per sync answer, optional file
    /// that keeps accounts and synced items between runs, and the Alexa skill link.
    /// </summary>
    public class ServiceOptions
    {
        public int Port { get; set; }
        public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(1);
        public int BatchSize { get; set; } = 100;
        public string DataFile { get; set; }
        public string AlexaSkillUrl { get; set; } = "https://alexa.amazon.com/spa/index.html#skills";
    }
}
