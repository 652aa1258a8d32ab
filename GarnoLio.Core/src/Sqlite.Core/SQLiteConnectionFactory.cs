using System;

namespace Sqlite.Core
{
    /// <summary>
    /// The factory over sqlite-net-pcl, whose native SQLite library comes from
    /// SQLitePCLRaw's e_sqlite3 bundle.
    /// </summary>
    public class SQLiteConnectionFactory : ISQLiteConnectionFactory
    {
        public ISQLiteConnection Create(string path)
        {
            return new SQLiteCoreConnection(path);
        }
    }

    /// <summary>
    /// A sqlite-net connection seen through Sqlite.Core's interface.
    /// </summary>
    public class SQLiteCoreConnection : SQLite.SQLiteConnection, ISQLiteConnection
    {
        public SQLiteCoreConnection(string path)
            : base(path)
        {
            // Each repository call opens its own connection and the sync writes in the background
            // while pages save, so a connection waits for the other's commit instead of failing.
            BusyTimeout = TimeSpan.FromSeconds(10);
        }
    }
}
