using System.Threading.Tasks;

namespace NordeTor.UI.Services.DatabaseService;

/// <summary>
/// Keeps the queue of configurations waiting for upload.
/// </summary>
public interface IConfigUploadDBService
{
    Task AddOrUpdateConfigUploadQueueItemsAsync(string items);

    Task<bool?> DeleteConfigUploadItemsAsync();

    string GetAllConfigUploadQueueItemsItems();
}
