using LorraVex;
using LorraVex.Cloud.Upload.Configuration;
using Newtonsoft.Json;
using NordeTor.BL.Helpers;
using NordeTor.BL.Models;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Services.DatabaseService;

/// <summary>
/// Configurations whose upload to the cloud failed, kept in the database until they can be sent
/// again. Add and RemoveItemFromQueue change the queue in memory; Commit saves it.
/// </summary>
public class ConfigurationUploadQueue
{
    private readonly IConfigUploadDBService _configUploadDBService;
    private readonly List<ConfigQueueItem> _items;
    private readonly object _lock = new();

    public ConfigurationUploadQueue(IConfigUploadDBService configUploadDBService)
    {
        _configUploadDBService = configUploadDBService;

        var storedItems = _configUploadDBService.GetAllConfigUploadQueueItemsItems();
        _items = string.IsNullOrEmpty(storedItems)
            ? new List<ConfigQueueItem>()
            : JsonConvert.DeserializeObject<List<ConfigQueueItem>>(storedItems) ?? new List<ConfigQueueItem>();
    }

    /// <summary>
    /// True when a configuration of the logger with that serial number waits in the queue.
    /// </summary>
    public bool Exist(string serialNumber)
    {
        lock (_lock)
        {
            return _items.Any(x => x.ConfigurationPostRequest.serial_number == serialNumber);
        }
    }

    public void Add(ConfigurationPostRequest configurationPostRequest, string modelNumber)
    {
        lock (_lock)
        {
            _items.Add(new ConfigQueueItem(configurationPostRequest, modelNumber));
        }
    }

    /// <summary>
    /// Removes every configuration of that logger and saves the queue, so a removed configuration
    /// is never sent later.
    /// </summary>
    public void RemoveItemFromQueue(string serialNumber)
    {
        lock (_lock)
        {
            _items.RemoveAll(x => x.ConfigurationPostRequest.serial_number == serialNumber);
        }

        Commit();
    }

    /// <summary>
    /// Saves the queue: the stored rows are cleared first, then the whole queue is written as one
    /// row.
    /// </summary>
    public void Commit()
    {
        string json;
        lock (_lock)
        {
            json = JsonConvert.SerializeObject(_items);
        }

        SaveAsync(json).SafeFireAndForget();
    }

    /// <summary>
    /// Sends each queued configuration again with the signed-in account, oldest first. Sent ones
    /// leave the queue; the others stay for the next try.
    /// </summary>
    public async Task ProcessFailedConfigUpload()
    {
        var accountService = NorsaFen.Current.CloudManager.HOBOlink;
        if (accountService?.Account == null)
            return;

        List<ConfigQueueItem> pending;
        lock (_lock)
        {
            pending = _items.OrderBy(x => x.AddedTimeStampInTicks).ToList();
        }

        if (pending.Count == 0)
            return;

        var uploadService = NorsaFen.Current.GetInstance<IConfigurationUploadService>();
        foreach (var item in pending)
        {
            try
            {
                await uploadService.UploadConfiguration(item.ConfigurationPostRequest, item.ModelNumber, accountService);
                lock (_lock)
                {
                    _items.Remove(item);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"Queued configuration of {item.ConfigurationPostRequest.serial_number} not uploaded: {ex.Message}", ex.StackTrace);
            }
        }

        Commit();
    }

    private async Task SaveAsync(string json)
    {
        await _configUploadDBService.DeleteConfigUploadItemsAsync();
        await _configUploadDBService.AddOrUpdateConfigUploadQueueItemsAsync(json);
    }
}
