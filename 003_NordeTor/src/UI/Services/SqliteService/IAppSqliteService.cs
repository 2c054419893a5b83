using NordeTor.UI.Models.Database;
using LorraVex.Devices;

namespace NordeTor.UI.Services.SqliteService;

/// <summary>
/// Contract for database lifecycle and per-device profile settings; each Task&lt;bool&gt; reports
/// success. Profile rows are keyed by the short model number, so devices sharing a model number
/// share one row. GetProfileData inserts a row when the number is missing, so a read can also
/// write.
/// </summary>
public interface IAppSqliteService
{
    /// <summary>
    /// Creates all tables.
    /// </summary>
    public Task<bool> CreateTables();

    /// <summary>
    /// Seeds initial data.
    /// </summary>
    public Task<bool> SeedData();

    /// <summary>
    /// Deletes the complete database.
    /// </summary>
    public Task<bool> DeleteDatabase();

    /// <summary>
    /// Performs DB migration if required.
    /// </summary>
    public Task<bool> PerformDBMigration();

    /// <summary>
    /// Update connected default profile data in database.
    /// </summary>
    public Task UpdateDefaultProfileData(IDevice device);

    /// <summary>
    /// Operates on the ProfileInfo table based on the model Number passed in.
    /// If model number is not present in the table a new row is inserted 
    /// into the DB and the result is returned.
    /// </summary>
    public Task<ProfileInfoModel> GetProfileData(short modelNumber);

    /// <summary>
    /// Returns if show update profile option is true or false for current device type..
    /// </summary>
    public Task<bool> GetIsUpdateProfileTrue(short modelNumber);


    /// <summary>
    /// Sets if show update profile option is true or false for current device type..
    /// </summary>
    public Task<bool> SaveIsUpdateProfileTrue(short modelNumber, bool isUpdateProfile);

    /// <summary>
    /// Deletes the given table.
    /// </summary>
    public Task<bool> DropTable(string tableName);
}
