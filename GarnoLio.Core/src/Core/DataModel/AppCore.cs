/*
 * Supplies app-wide details (running version, fixed text, a language check) and runs the startup
 * steps for the database and first-run state. InitializeDatabase must run before
 * EnsureDatabaseSchemaUpToDate. The first sets IsFirstRun on the AppCore held by
 * ServiceLocator.Application, based on whether the database already exists. The second reads that
 * flag to decide whether to seed the initial recipe data. CheckAppVersionNo keeps the stored
 * version in PreviousAppVersion before raising the stored value to the running version.
 */
using Localization.Core;
using GarnoLio.Core.ServiceInterface;
using System;
using System.Threading.Tasks;

namespace GarnoLio.Core.DataModel
{
    public class AppCore : IAppCore
    {
        public bool IsInitialized;

        public Version AppVersion
        {
            get { return ServiceLocator.Application.GetAppVersion(); }
        }

        public string ProDescription
        {
            get
            {
                return "PRO";
            }
        }

        public string CopyrightMessage
        {
            get { return String.Format("Copyright © {0} Syrotor Limited", DateTime.Now.Year); }
        }

        public string SupportEmailAddress
        {
            get { return "support@garnolio.example"; }
        }

        public string PrivacyPolicyURL
        {
            get { return "https://garnolio.example/privacy"; }
        }

        public string GarnoLioWebsiteURL
        {
            get { return "https://garnolio.example"; }
        }

        /// <summary>
        /// Only the exact code "en" qualifies, so a regional code such as "en-GB" returns false.
        /// </summary>
        public bool IsAlexaSupportedForCurrentLanguage
        {
            get { return LocalizationCore.Instance.LanguageCode == "en"; }
        }

        public Version PreviousAppVersion { get; set; }

        public bool IsFirstRun { get; set; }

        public bool HasShownFirstRunMessage { get; set; }

        /// <summary>
        /// The stored version is captured before any update so callers can compare old against new.
        /// The stored value only moves forward: with 2.1 stored and 2.0 running, 2.1 stays.
        /// </summary>
        public void CheckAppVersionNo()
        {
            this.PreviousAppVersion = AppSettings.AppVersion;

            if (this.AppVersion > AppSettings.AppVersion)
            {
                AppSettings.AppVersion = this.AppVersion;
            }
        }

        public async Task InitializeDatabase()
        {
            var databaseManager = new Database.DatabaseManager(Database.DatabaseManager.DatabasePath);

            await databaseManager.EnsureDatabaseFolderExists();

            var appCore = ServiceLocator.Application.AppCore;

            var databaseExists = await databaseManager.CheckDatabaseExists();

            // A missing database means first run, and EnsureDatabaseSchemaUpToDate later uses this
            // flag to decide on seeding.
            appCore.IsFirstRun = !databaseExists;

            databaseManager.SetDatabaseTempFolder();
        }

        public async Task EnsureDatabaseSchemaUpToDate()
        {
            var databaseManager = new Database.DatabaseManager(Database.DatabaseManager.DatabasePath);

            databaseManager.EnsureSchemaUpToDate();

            // Seeding happens only after the schema update, so the initial data is written into
            // current tables.
            if (ServiceLocator.Application.AppCore.IsFirstRun)
            {
                await RecipeInitialData.CreateDatabaseData();
            }
        }

        /// <summary>
        /// Any exception, or a reply that is not a valid HTTP URL, falls through to the fixed
        /// default address.
        /// </summary>
        public async Task<string> GetAlexaSkillUrl()
        {   
            try
            {
                var wsClient = new Sync.WebServiceClient();

                string result = await wsClient.GetAlexaSkillUrl();

                if (Common.Utils.IsValidHttpUrl(result))
                {
                    return result;
                }
            }
            catch { }

            return "https://alexa.amazon.com/";
        }
    }
}
