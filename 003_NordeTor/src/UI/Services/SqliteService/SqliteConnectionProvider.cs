using NordeTor.UI.Interfaces;
using LorraVex;
using LorraVex.Common;
using SQLite;

namespace NordeTor.UI.Services.SqliteService;

/// <summary>
/// Opens the app database once, in the platform's database folder under the name the SDK session
/// gives, and hands the same connection to every repository.
/// </summary>
public class SqliteConnectionProvider : ISqliteConnectionProvider
{
    public SqliteConnectionProvider(IPlatformService platformService)
    {
        INordeTorService onsetService = NorsaFen.Current.GetInstance<INordeTorService>();
        DatabasePath = Path.Combine(platformService.GetPathForStoringDatabase(), onsetService.LocalDatabaseName);

        // Same connection string as the migration in AppSqliteService, so both open the file
        // alike.
        SqliteAsyncConnection = new SQLiteAsyncConnection(new SQLiteConnectionString(DatabasePath, true, "<sqlite-encryption-key>"));
    }

    public SQLiteAsyncConnection SqliteAsyncConnection { get; }

    public string DatabasePath { get; }
}
