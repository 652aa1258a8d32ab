using System;
using System.Threading.Tasks;

namespace GarnoLio.Core.ServiceInterface
{
    /// <summary>
    /// The app's core state: versions, first run, database start-up and the Alexa link.
    /// </summary>
    public interface IAppCore
    {
        Version AppVersion { get; }

        Version PreviousAppVersion { get; set; }

        bool IsFirstRun { get; set; }

        bool HasShownFirstRunMessage { get; set; }

        bool IsAlexaSupportedForCurrentLanguage { get; }

        string GarnoLioWebsiteURL { get; }

        void CheckAppVersionNo();

        Task InitializeDatabase();

        Task EnsureDatabaseSchemaUpToDate();

        Task<string> GetAlexaSkillUrl();
    }
}
