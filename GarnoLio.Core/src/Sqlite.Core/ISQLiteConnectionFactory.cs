namespace Sqlite.Core
{
    /// <summary>
    /// Opens connections to SQLite database files; each platform assigns one to
    /// ServiceLocator.SQLiteConnectionFactory at start.
    /// </summary>
    public interface ISQLiteConnectionFactory
    {
        /// <summary>
        /// Opens the database at path, creating the file if it does not exist.
        /// </summary>
        ISQLiteConnection Create(string path);
    }
}
