using System.Collections.ObjectModel;
using System.Windows.Input;
using LightInject;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkUpload;

namespace NordeTor.UI.ViewModels.Settings;

/// <summary>
/// AdminModeViewModel manages the logic and data-binding for the Admin Mode u/i screen.
/// </summary>
public class AdminModeViewModel : BaseViewModel
{
#pragma warning restore format

    #region private properties

    /// <summary>
    /// The importFileService instance
    /// </summary>
    private readonly IImportFileService _importFileService;

    /// <summary>
    /// The fileService instance
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// The files obsearvablecoll.
    /// </summary>
    private ObservableCollection<IOptionItem> _files;

    private string _filesCountMessage;

    #endregion

    #region Commands

    /// <summary>
    /// Gets or sets the Hobo file picker Command.
    /// </summary>
    /// <value>The command.</value>
    public ICommand SelectHOBOFilesCommand { get; set; }

    /// <summary>
    /// Gets or sets the Hobo file upload Command.
    /// </summary>
    /// <value>The command.</value>
    public ICommand UploadHOBOFilesCommand { get; set; }

    #endregion

    #region Public properties

    /// <summary>
    /// Gets or sets the imported files.
    /// </summary>
    /// <value>The files.</value>
    public ObservableCollection<IOptionItem> Files
    {
        get => _files;
        set => SetProperty(ref _files, value);
    }

    public string FilesCountMessage
    {
        get => _filesCountMessage;
        set => SetProperty(ref _filesCountMessage, value);
    }

    #endregion


    /// <summary>
    /// Gets the path of the folder from which downloaded hobo files will be accessed
    /// </summary>
    private string DataGapFilesFolderPath
    {
        get
        {
            return Path.Combine(_fileService.DetfaultLocation,
                AppConstants.DataGapHoboFilesFolderName);
        }
    }

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="AdminModeViewModel"/> class.
    /// </summary>
    /// <param name="importFileService">The Service which abstracts
    /// access to the File system per platform.</param>
    /// <param name="fileService">The Service which abstracts access
    /// to file operations.</param>
    public AdminModeViewModel(IImportFileService importFileService,
        IFileService fileService)
    {
        _importFileService = importFileService;
        _fileService = fileService;
        SelectHOBOFilesCommand = new AsyncCommand(SelectHOBOFiles);
        UploadHOBOFilesCommand = new NordeTor.UI.Utilities.Command(UploadHOBOFiles);
        Files = new ObservableCollection<IOptionItem>();
    }

    #endregion

    #region Overridden Methods

    /// <summary>
    /// The staging folder is emptied on every visit, so imports from an earlier visit are never
    /// uploaded later.
    /// </summary>
    public override void OnAppearing()
    {
        FilesCountMessage = string.Empty;
        Files?.Clear();
        //Cleans the imported Hobo file from the Hobo-files folder
        _fileService.DeleteAllFilesFromDirectory(DataGapFilesFolderPath);
    }

    #endregion

    /// <summary>
    /// Selects the Hobo files
    /// </summary>
    /// <returns>task</returns>
    private async Task SelectHOBOFiles()
    {
        // Read the selected files and copy it to the app storage (/HoboFiles)
        await _importFileService.ImportHoboFiles(true, false);
        // Get the files from the /HoboFiles folder
        var fileResults =
            await _fileService.GetAllFilesInformation(DataGapFilesFolderPath);
        // An empty folder leaves the current list and message as they are.
        if (fileResults.Count == 0)
        {
            return;
        }

        // The ids run 0, 1, 2 in folder order and give each row a unique OptionKey, such as File0
        // and File1.
        var hoboFileId = 0;
        // Files is bound to the UI, so it is rebuilt on the main thread.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            Files.Clear();
            foreach (var result in fileResults)
            {
                var file = new FilesModel
                {
                    Option = result.FileName,
                    Value = result.FilePath,
                    OptionKey = $"File{hoboFileId}",
                    Icon = "\uE01B",
                    IsCheckVisible = false
                };
                Files.Add(file);
                hoboFileId++;
            }

            //Shows the total number of imported hobo files
            FilesCountMessage =
                $"{AppResources.FilesImportedText } : {fileResults.Count}";
        });
    }

    /// <summary>
    /// Uploads the Hobo files
    /// </summary>
    /// <param name="obj">The object</param>
    private void UploadHOBOFiles(object obj)
    {
        var fileResults = _fileService.GetAllFiles(DataGapFilesFolderPath);
        if (fileResults.Count == 0)
        {
            return;
        }

        foreach (var result in fileResults)
        {
            // The match is case-sensitive and exact, so a file ending in ".HOBO" is not queued. It
            // is still deleted from the staging folder below.
            if (Path.GetExtension(result)
                .Equals(".hobo"))
            {
                var point = Path.Combine(_fileService.DetfaultLocation,
                    AppConstants.ReadoutUploadQueueFolderName);
                Directory.CreateDirectory(point);
                _fileService.CopyFileToFolder(result, point, true);
            }
        }

        // The staging folder is cleared only after every copy has run, so an exception during a
        // copy leaves the files in place.
        _fileService.DeleteAllFilesFromDirectory(DataGapFilesFolderPath);
        Files.Clear();
        FilesCountMessage = AppResources.StatusCheckMessage;
        var bulkUploadDataFilesViewModel =
            Bootstrapper.Container.GetInstance<BulkUploadDataFilesViewModel>();
        // The upload starts from the queue folder, not from the staging folder that was just
        // cleared.
        bulkUploadDataFilesViewModel?.StartUploadingDownloadedFilesToCloud();
    }
}
