/*
 * Copies readout files into a queue folder and hands each one to the bulk upload service, starting
 * execution after every addition. The username and password are held in fields. Each
 * AddReadoutToQueue call overwrites them, and PopulateReadoutFilesQueue reuses them for every file
 * it re-adds. Repopulating aborts current work, then queues each file in the folder whose path
 * contains no existing work item name.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using LorraVex;
using LorraVex.Bulk;
using LorraVex.Platform.Network;

namespace NordeTor.BL.Services;

public class UploadReadoutQueueService : IUploadReadoutQueueService
{
    private readonly IFileService _fileService;
    private readonly INetworkService _networkService;
    public IBulkUploadService _bulkUploadService { get; set; }

    string _username;
    string _password;



    public UploadReadoutQueueService(IFileService fileService, IBulkUploadService bulkUploadService)
    {
        _fileService = fileService;
        _bulkUploadService = bulkUploadService;
        _networkService = NorsaFen.Current.GetInstance<INetworkService>();
    }

    public void AddReadoutToQueue(string fileName, long readoutStartTime, string username, string password)
    {
        _username = username;
        _password = password;
        StoreInFileQueue(fileName, readoutStartTime);
    }

    private void StoreInFileQueue(string fileName, long readoutStartTime)
    {
        ApplicationLogger._LogInfo(this, "Data pass to store in queue.", "StoreInFileQueue");
        CreateFolderForStoringReadoutFiles();

        // The source is the file service's default location; the copy overwrites any same-named
        // file in the queue folder and leaves the original in place.
        var oldLocationWithBinFile = Path.Combine(_fileService.DetfaultLocation, fileName);
        var newLocationWithBinFile = Path.Combine(_fileService.DetfaultLocation, AppConstants.ReadoutUploadQueueFolderName, fileName);
        _fileService.CopyFile(oldLocationWithBinFile, newLocationWithBinFile, true);
        ApplicationLogger._LogInfo(this, "File copied to " + AppConstants.ReadoutUploadQueueFolderName + " folder.", "StoreInFileQueue");

        _bulkUploadService.Add(newLocationWithBinFile, readoutStartTime, _username, _password);
        _bulkUploadService.StartExecution();
    }

    public IEnumerable<string> PopulateReadoutFilesQueue(string? username = null, string? password = null)
    {
        // Given credentials are taken only when both are non-empty and none are stored yet, so
        // this method never replaces stored credentials.
        if (!string.IsNullOrEmpty(username) &&
            !string.IsNullOrEmpty(password) &&
            string.IsNullOrEmpty(_username) &&
            string.IsNullOrEmpty(_password))
        {
            _username = username;
            _password = password;
        }

        if (_bulkUploadService.Count > 0)
        {
            _bulkUploadService.Abort();
        }

        var fileNames = _fileService.GetAllFiles(AppConstants.ReadoutUploadQueueFolderName);
        foreach (var file in fileNames)
        {
            // Matching is by substring, so a file counts as queued when its path contains the name
            // of any work item.
            var isWorkItemNamesExist = _bulkUploadService.GetAllWorkItems().Any(f => file.Contains(f.Name));
            if (!isWorkItemNamesExist)
            {
                // Re-added files get the current Unix time in milliseconds as their start time,
                // not their original readout start.
                _bulkUploadService.Add(file, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), _username, _password);
            }
        }
        _bulkUploadService.StartExecution();
        return fileNames;
    }

    private void CreateFolderForStoringReadoutFiles()
    {
        // If a folder named "ReadoutUploadQueue" exists, it is renamed to the configured name and
        // no new folder is created; otherwise the configured folder is created.
        if (_fileService.IsDirectoryExists("ReadoutUploadQueue"))
        {
            _fileService.RenameFile("ReadoutUploadQueue", AppConstants.ReadoutUploadQueueFolderName);
            return;
        }
        ApplicationLogger._LogInfo(this, "Creating " + AppConstants.ReadoutUploadQueueFolderName + " folder", "CreateFolderForStoringReadoutFiles");
        _fileService.CreateFolder(AppConstants.ReadoutUploadQueueFolderName);
    }

    public void AbortUpload(string workItemName)
    {
        var workItem = _bulkUploadService.GetAllWorkItems().FirstOrDefault(c => c.Name == workItemName);
        // An unknown name does nothing; otherwise the status is set before Abort runs.
        if (workItem != null)
        {
            workItem.CurrentStatus = WorkItemStatus.WaitingForCancellation;
            workItem.Abort();
        }

    }
}
