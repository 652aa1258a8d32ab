using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using GarnoLio.Core.Common;
using Localization.Core;
using System.Threading.Tasks;
using System.Reflection;
using System.Text.RegularExpressions;
using GarnoLio.Core.DataModel;

namespace GarnoLio.Core.Database
{
    public class DatabaseManager
    {
        #region Properties

        private string databasePath;
        /// <summary>
        /// Evaluated once when the type is first used, so ServiceLocator.DatabaseFileUtils must be
        /// ready by then; TempDatabasePath is fixed at that moment too, whereas DatabasePath
        /// recombines DatabaseFolder on every read.
        /// </summary>
        public static string DatabaseFolder = ServiceLocator.DatabaseFileUtils.DatabasePathFolder;
        public static string DatabaseFilename = "GarnoLio.db";
        public static string TempDatabaseFilename = "GarnoLio.tmp";
        public static string TempDatabasePath = Path.Combine(DatabaseFolder, TempDatabaseFilename);
        /// <summary>
        /// {0} takes a version number and {1} a DateTime, so version 12 gives GarnoLio_Backup_v12_
        /// followed by the timestamp digits and .db.
        /// </summary>
        public static string BackupDatabaseFilenameFormat = "GarnoLio_Backup_v{0}_{1:yyyyMMdd_HHmmss}.db";
        public static string DatabasePath
        {
            get
            {
                return Path.Combine(DatabaseFolder, DatabaseFilename);
            }
        }

        /// <summary>
        /// Both are set only by EnsureSchemaUpToDate, holding the version found before and after
        /// upgrading.
        /// </summary>
        public int CurrentDBVersion;
        public int PreviousDBVersion;
        #endregion

        public DatabaseManager(string databasePath)
        {
            this.databasePath = databasePath;
        }

        public async Task EnsureDatabaseFolderExists()
        {
            await ServiceLocator.DatabaseFileUtils.EnsureFolderExists(Path.GetDirectoryName(databasePath));
        }

        public async Task<bool> CheckDatabaseExists()
        {
            return await ServiceLocator.DatabaseFileUtils.FileExists(this.databasePath);
        }

        public bool CheckIsValidGarnoLioDatabase()
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(this.databasePath))
            {
                var tableName = "Recipes";
                // A file without a Recipes table, including a new empty one, returns null here and
                // is rejected.
                var query = string.Format("SELECT name FROM sqlite_master WHERE type='table' AND name='{0}';", tableName);
                var result = db.ExecuteScalar<string>(query);
                if (result != tableName)
                {
                    return false;
                }
            }

            return true;
        }

        public void SetDatabaseTempFolder()
        {
            if (!string.IsNullOrEmpty(ServiceLocator.DatabaseFileUtils.DatabaseTempFolder))
            {
                using (var db = ServiceLocator.SQLiteConnectionFactory.Create(this.databasePath))
                {
                    var archiveTempFolderPath = ServiceLocator.DatabaseFileUtils.DatabaseTempFolder.Replace("'", "''");
                    db.Execute(string.Format("pragma temp_store_directory = '{0}';", archiveTempFolderPath));
                }
            }
        }

        public void EnsureSchemaUpToDate()
        {
            var DatabaseScriptsNamespace = "GarnoLio.Core";
            // Resource names are read as this stem, a number, a space and the rest: a resource
            // ending Scripts.3 AddLists.sql has version 3. Convert.ToInt32 throws if the text
            // before the first space is not a number.
            var databaseScriptsPathStem = DatabaseScriptsNamespace + ".Database.Scripts.";

            var assembly_name = new System.Reflection.AssemblyName(DatabaseScriptsNamespace);
            var assembly = System.Reflection.Assembly.Load(assembly_name);
            var names = assembly.GetManifestResourceNames();

            var schemaFiles = names
                .Where(r => r.StartsWith(databaseScriptsPathStem))
                .Select(entry => new { entry = entry, versionNo = Convert.ToInt32(entry.Remove(0, databaseScriptsPathStem.Length).Split(' ')[0]) })
                .OrderBy(a => a.versionNo)
                .Select(a => new { VersionNo = a.versionNo, ScriptName = a.entry, ScriptText = ReadAssemblyResource(assembly, a.entry) });

            PreviousDBVersion = GetDatabaseVersion();
            // Max throws when no script resources match, so at least one must be embedded; a
            // database newer than the highest script is refused.
            var MAX_VERSION = schemaFiles.Max(sf => sf.VersionNo);
            if (this.PreviousDBVersion > MAX_VERSION)
            {
                throw new Exception("The recipe database was created with a later version of GarnoLio. Please upgrade to the latest version of GarnoLio.");
            }

            // A new database reports user_version 0, so every script runs; one already at the top
            // version runs none and opens no connection.
            var scriptsToRun = schemaFiles.Where(sf => sf.VersionNo > PreviousDBVersion).OrderBy(sf => sf.VersionNo);

            if (scriptsToRun.Count() > 0)
            {
                using (var db = ServiceLocator.SQLiteConnectionFactory.Create(this.databasePath))
                {
                    // One transaction spans all pending scripts: a failed command, post-processing
                    // step or version write rolls back every change made in this run, including
                    // earlier scripts.
                    db.BeginTransaction();
                    foreach (var script in scriptsToRun)
                    {
                        var commands = ParseScriptToCommands(script.ScriptText);
                        foreach (var sql in commands)
                        {
                            try
                            {
                                // Empty pieces, such as one left after a trailing GO, are skipped.
                                if (sql.Trim().Length > 0)
                                {
                                    db.Execute(sql);
                                }
                            }
                            catch (Exception e)
                            {
                                db.Rollback();
                                throw new Exception(string.Format("Error upgrading database. Unable to run script:\r\n{0}\r\nFailed at\r\n{1}", script.ScriptName, sql), e);
                            }
                        }

                        try
                        {
                            PerformScriptPostProcessing(db, script.VersionNo);
                        }
                        catch (Exception e)
                        {
                            db.Rollback();
                            throw new Exception("Error upgrading database. Unable to perform script post processing updating to version no. to " + script.VersionNo, e);
                        }

                        try
                        {
                            // Writing the version after each script and its post-processing makes
                            // user_version advance step by step within the transaction.
                            db.Execute(string.Format("pragma user_version = {0};", script.VersionNo));
                        }
                        catch (Exception e)
                        {
                            db.Rollback();
                            throw new Exception("Error upgrading database. Unable to update version no. to " + script.VersionNo, e);
                        }
                    }

                    db.Commit();
                }
            }

            CurrentDBVersion = GetDatabaseVersion();
        }

        private string ReadAssemblyResource(Assembly assembly, string resourceName)
        {
            var reader = new StreamReader(assembly.GetManifestResourceStream(resourceName));
            return reader.ReadToEnd();
        }

        public int GetDatabaseVersion()
        {
            using (var db = ServiceLocator.SQLiteConnectionFactory.Create(this.databasePath))
            {
                return db.ExecuteScalar<int>("pragma user_version;");
            }
        }

        private string[] ParseScriptToCommands(string strScript)
        {
            // Commands are separated by a line holding only GO between CRLF breaks, matched
            // case-insensitively; a script with bare LF endings is not split and runs as one
            // command.
            return Regex.Split(strScript, @"\r\nGO\r\n", RegexOptions.IgnoreCase);
        }

        private void PerformScriptPostProcessing(Sqlite.Core.ISQLiteConnection db, int versionNo)
        {
            // Version 2 replaces integer recipe ids with GUID strings built from each id and
            // title, points matching RecipeCategories rows at the new id, and adds a default
            // shopping list whose localized name is passed as a parameter. Both tables are read
            // into lists before any update, so the loops use the old ids.
            if (versionNo == 2)
            {
                List<Recipe> recipes = new List<Recipe>(db.Table<Recipe>());
                List<RecipeCategory> recipeCategories = new List<RecipeCategory>(db.Table<RecipeCategory>());
                foreach (Recipe recipe in recipes)
                {
                    var guidStr = GuidUtils.Create(GuidUtils.IsoOidNamespace, string.Format("{0}_{1}", recipe.Id, recipe.Title)).ToString();

                    db.Execute(string.Format(
                                        "Update Recipes set id='{0}' where id={1}", guidStr, recipe.Id));

                    foreach (RecipeCategory recipeCategory in recipeCategories.Where(rc => rc.RecipeId == recipe.Id))
                    {
                        db.Execute(string.Format(
                                        "Update RecipeCategories set RecipeId='{0}' where RecipeId={1}", guidStr, recipe.Id));
                    }
                }

                db.Execute("Insert into ShoppingLists values ('838a5c76-f650-495d-b270-11a80478f177', 0, 0, 0, null, ?, 0)", Localization.Core.AppResources.ShoppingList_Default_List_Name);
            }

            // Versions 5, 10, 11 and 12 only touch AppSettings: any sync watermark later than a
            // fixed cutoff is moved back to it, and earlier ones stay unchanged.
            if (versionNo == 5)
            {
                var minRecipeDate = new DateTime(2016, 11, 15);
                if (AppSettings.LastRecipeSyncMaxLastModified > minRecipeDate)
                {
                    AppSettings.LastRecipeSyncMaxLastModified = minRecipeDate;
                }
            }

            if (versionNo == 6)
            {
                // Version 6 gives courses and categories GUID ids derived from each row's name.
                List<Course> courses = new List<Course>(db.Table<Course>());
                foreach (Course course in courses)
                {
                    var guidStr = GuidUtils.Create(GuidUtils.IsoOidNamespace, course.Name).ToString();

                    db.Execute(string.Format(
                                        "Update Courses set id='{0}' where id={1}", guidStr, course.Id));
                }

                List<Category> categories = new List<Category>(db.Table<Category>());
                foreach (Category category in categories)
                {
                    var guidStr = GuidUtils.Create(GuidUtils.IsoOidNamespace, category.Name).ToString();

                    db.Execute(string.Format(
                                        "Update Categories set id='{0}' where id={1}", guidStr, category.Id));
                }
            }

            if (versionNo == 10)
            {
                var minMealDate = new DateTime(2020, 4, 29);
                if (AppSettings.LastMealSyncMaxLastModified > minMealDate)
                {
                    AppSettings.LastMealSyncMaxLastModified = minMealDate;
                }
            }

            if (versionNo == 11)
            {
                var minMealDate = new DateTime(2020, 6, 14);
                if (AppSettings.LastRecipeSyncMaxLastModified > minMealDate)
                {
                    AppSettings.LastRecipeSyncMaxLastModified = minMealDate;
                }
            }

            if (versionNo == 12)
            {
                var minShoppingListSyncDate = new DateTime(2020, 11, 25);
                if (AppSettings.LastShoppingListSyncMaxLastModified > minShoppingListSyncDate)
                {
                    AppSettings.LastShoppingListSyncMaxLastModified = minShoppingListSyncDate;
                }
                // The item watermark is checked separately against the same cutoff as the list
                // watermark.
                if (AppSettings.LastShoppingListItemSyncMaxLastModified > minShoppingListSyncDate)
                {
                    AppSettings.LastShoppingListItemSyncMaxLastModified = minShoppingListSyncDate;
                }
            }
        }
    }
}
