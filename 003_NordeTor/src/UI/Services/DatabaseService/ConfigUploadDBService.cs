/*
 * Keeps the config upload queue as a JSON string in SQLite rows of ConfigUploadQueueDBModel.
 * Saving adds a row, and reading returns the string of the first row found or an empty string.
 * Deleting clears the whole table with a raw SQL statement. Errors are logged and never rethrown.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using NordeTor.UI.Models;
using NordeTor.UI.Services.SqliteService;

namespace NordeTor.UI.Services.DatabaseService;
public class ConfigUploadDBService : IConfigUploadDBService
{
    private readonly ISqliteRepository<ConfigUploadQueueDBModel> _configUploadRepository;

    public ConfigUploadDBService(ISqliteRepository<ConfigUploadQueueDBModel> configUploadRepository)
    {
        _configUploadRepository = configUploadRepository;
    }

    /// <summary>
    /// Add or Update Config Upload Queue Item.
    /// </summary>
    /// <returns>[Task]</returns>
    /// <param name="items">[Config Upload Queue Item Json]</param>
    public async Task AddOrUpdateConfigUploadQueueItemsAsync(string items)
    {
        try
        {
            var configUploadQueueDBModel = new ConfigUploadQueueDBModel()
            {
                ConfigQueueItems = items
            };
            // Builds a new model on each call and passes it to AddRecord rather than an update.
            // Repeated saves without a delete in between can therefore leave several rows, and the
            // read below uses only the first one returned.
            await _configUploadRepository.AddRecord(configUploadQueueDBModel);
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Exception while AddOrUpdateGroupAsync. " + ex.Message + " \n " + ex.StackTrace);
        }

    }

    /// <summary>
    /// Deletes all config upload queue items asynchronously.
    /// </summary>
    /// <returns><c>true</c>, if all config upload queue items were deleted, <c>false</c> otherwise.</returns>
    public async Task<bool?> DeleteConfigUploadItemsAsync()
    {
        try
        {
          // Clears every row at once, so the next save leaves a single row for the read to find.
          await _configUploadRepository.ExecuteQuery("DELETE FROM ConfigUploadQueueDBModel ");
            return true;
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Exception while DeleteAllDashboards. " + ex.Message + " \n " + ex.StackTrace);
            return false;
        }
    }

    public string GetAllConfigUploadQueueItemsItems()
    {
        try
        {
           // Blocks the calling thread until the repository read finishes; Task.Run runs the
           // awaited read on the thread pool rather than on the caller's context. A failure
           // surfaces from Result wrapped in an AggregateException, which the catch logs before
           // the empty string is returned.
           return Task.Run(async () =>
            {
                var result = await _configUploadRepository.GetAllRecords();
                var configUploadQueueDBModel = result.FirstOrDefault();
                // An empty table gives an empty string, the same value that is returned after an
                // error.
                return configUploadQueueDBModel != null
                    ? configUploadQueueDBModel.ConfigQueueItems
                    : "";
            }).Result;
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this,
                "Exception while GetAllConfigUploadQueueItemsItems. " + ex.Message + " \n " + ex.StackTrace);
        }

        return "";
    }
}
