using System;

namespace Sqlite.Core
{
    /// <summary>
    /// A connection to one SQLite database file, as sqlite-net gives it: transactions, inserts,
    /// deletes, queries and Table&lt;T&gt;() for LINQ queries. Dispose closes it.
    /// </summary>
    public interface ISQLiteConnection : SQLite.ISQLiteConnection, IDisposable
    {
    }
}
