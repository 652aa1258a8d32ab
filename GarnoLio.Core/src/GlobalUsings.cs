// The entity attributes are sqlite-net's own types, which it matches by type when it maps a
// table. They are named through aliases: a plain "global using SQLite;" would make
// ISQLiteConnection ambiguous with Sqlite.Core.ISQLiteConnection.
global using TableAttribute = SQLite.TableAttribute;
global using IgnoreAttribute = SQLite.IgnoreAttribute;
global using PrimaryKeyAttribute = SQLite.PrimaryKeyAttribute;
global using AutoIncrementAttribute = SQLite.AutoIncrementAttribute;
