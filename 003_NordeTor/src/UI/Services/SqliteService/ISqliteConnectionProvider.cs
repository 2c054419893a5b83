using SQLite;

namespace NordeTor.UI.Services.SqliteService;

/// <summary>
/// Exposes one shared async SQLite connection and its file path, so every repository and service
/// works against the same database file.
/// </summary>
public interface ISqliteConnectionProvider
{
    /// <summary>
    /// Sqlite async connection object. All SQLite async methods can be 
    /// accessed using this property.
    /// </summary>
    public SQLiteAsyncConnection SqliteAsyncConnection { get; }

    /// <summary>
    /// Database path to know the physical db location on disk.
    /// </summary>
    public string DatabasePath { get; }
}
