/*
 * Lists the data files saved on the device as rows the user can open, delete, or select for a bulk
 * export of up to twenty files. For an NGHL user with a session, each row also shows the file's
 * upload status. GetHOBOFiles loads file metadata from the file service and, for such users, the
 * upload records from the info service. AddDataInFilesList then rebuilds Files on the main thread,
 * and SetDataFileStatusForNGHLDF matches each row to its record by file name. Messenger
 * subscriptions reload the list, patch one row's status or clear the export selection.
 * ExportCommand enters export mode, and CancelCommand or an ExportResetMessage leaves it.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkUpload;
using LorraVex;
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.HoboFileViewer;

public class DataFilePickerViewModel : BaseViewModel
{
    /// <summary>
    /// Number of rows checked for export. It is recounted from Files after each toggle, reset to 0
    /// when the selection is cleared, and checked against 20 before a new row may be checked.
    /// </summary>
    private int _selectedFiles = 0;

    /// <summary>
    /// True on WinUI and Mac Catalyst. It decides whether a row is deleted by swiping or through a
    /// delete icon.
    /// </summary>
    private readonly bool _isDesktop;

    #region Service Init

    private readonly IFileService _fileService;
    private readonly IHoboFileInfoService _hoboFileInfoService;
    private readonly BulkUploadDataFilesViewModel _uploadReadoutService;
    /// <summary>
    /// Upload records matched to rows by file name. The list starts empty so that status lookups
    /// and messages work before the first load. It is replaced only when a load finds files for an
    /// NGHL user with a session.
    /// </summary>
    private List<HoboFileInfoModel> _hobofilesInfoList = new();

    #endregion Service Init

    #region Private Fields

    /// <summary>
    /// File metadata from the last load. Rows keep only the name and path, so opening or exporting
    /// a file looks its FileData up here by name.
    /// </summary>
    private List<FileData> _fileInfoList;
    private ObservableCollection<IOptionItem> _files;
    private bool _isAllowedSwiping;
    private bool _isDeleteIconShowing;
    private bool _isExportMode;
    private bool _isHOBOFilePresent;
    private bool _isLoading;
    private string _emptyListMessage;
    private bool _isFooterVisible;
    private string _selectedHOBOFilesForExportMessage;
    private bool _hasStoragePermission;
    private bool _isBulkExportInProcess;

    #endregion Private Fields

    #region Properties

    public List<FileData> FileInfoList => _fileInfoList;

    public ObservableCollection<IOptionItem> Files
    {
        get => _files;
        set => SetProperty(ref _files, value);
    }

    public bool IsAllowedSwiping
    {
        get => _isAllowedSwiping;
        set => SetProperty(ref _isAllowedSwiping, value);
    }

    public bool IsDeleteIconShowing
    {
        get => _isDeleteIconShowing;
        set => SetProperty(ref _isDeleteIconShowing, value);
    }

    public bool IsExportMode
    {
        get => _isExportMode;
        set
        {
            SetProperty(ref _isExportMode, value);
            // Swiping applies only on mobile and the delete icon only on desktop. Export mode
            // turns off both, so a row cannot be deleted while files are being selected.
            IsAllowedSwiping = !_isDesktop && !value;
            IsDeleteIconShowing = _isDesktop && !value;
        }
    }

    public bool IsHOBOFilePresent
    {
        get => _isHOBOFilePresent;
        set => SetProperty(ref _isHOBOFilePresent, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public string EmptyListMessage
    {
        get => _emptyListMessage;
        set => SetProperty(ref _emptyListMessage, value);
    }

    public bool IsFooterVisible
    {
        get => _isFooterVisible;
        set => SetProperty(ref _isFooterVisible, value);
    }

    public string SelectedHOBOFilesForExportMessage
    {
        get => _selectedHOBOFilesForExportMessage;
        set => SetProperty(ref _selectedHOBOFilesForExportMessage, value);
    }

    public bool HasStoragePermission
    {
        get => _hasStoragePermission;
        set => SetProperty(ref _hasStoragePermission, value);
    }

    public bool IsBulkExportInProcess
    {
        get => _isBulkExportInProcess;
        set => SetProperty(ref _isBulkExportInProcess, value);
    }

    #endregion Properties

    #region Commands

    public ICommand ProcessBulkExportCommand { get; private set; }

    public ICommand ExportCommand { get; set; }

    public ICommand CancelCommand { get; set; }

    public ICommand DeleteCommand { get; set; }

    public ICommand FileTappedCommand { get; set; }

    public ICommand FileStatusTappedCommand { get; set; }

    #endregion Commands

    #region Constructors

    public DataFilePickerViewModel(IFileService fileService, IHoboFileInfoService hoboFileInfoUIService, BulkUploadDataFilesViewModel uploadReadoutService)
    {
        _fileService = fileService;
        _hoboFileInfoService = hoboFileInfoUIService;
        _uploadReadoutService = uploadReadoutService;
        _isDesktop = DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst;
        Files = [];
        CancelCommand = new Command(DataPickerCancelHandler);
        ExportCommand = new Command(DataPickerBulkExportHandler);
        // On desktop, delete is enabled only while the delete icon is showing, that is, outside
        // export mode. On mobile, the can-execute check always returns true.
        DeleteCommand = new AsyncCommand<IOptionItem>(FileDeleteSwipeHandler, _ => (_isDesktop ? IsDeleteIconShowing : true));
        ProcessBulkExportCommand = new AsyncCommand(ProcessBulkExportHandler);
        FileTappedCommand = new AsyncCommand<FilesModel>(FilePickerItemTappedHandler);

        FileStatusTappedCommand = new AsyncCommand<FilesModel>(FileStatusTappedHandler);
        // An export reset clears the selection, a file update reloads the whole list, and an
        // upload-status update patches a single row.
        GalraLio.AppMessenger.Subscribe<ExportResetMessage>(ExportResetHandler);
        GalraLio.AppMessenger.Subscribe<HoboFileUpdatedMessage>(UpdateHOBOFileList);
        GalraLio.AppMessenger.Subscribe<HoboFileUploadStatusUpdatedMessage>(UpdateHOBOFileUploadStatus);
    }

    #endregion Constructors

    #region View Methods

    /// <summary>
    /// Merges one upload-status change into the in-memory records and repaints the matching row. It
    /// does nothing while a load is running, because GetHOBOFiles may replace the records and
    /// rebuild the rows. For a known file name, the status, user and organization are copied onto
    /// the existing record. An unknown file name has its record appended as it arrives.
    /// </summary>
    private void UpdateHOBOFileUploadStatus(HoboFileUploadStatusUpdatedMessage message)
    {
        if (IsLoading)
        {
            return;
        }
        if (_hobofilesInfoList.Exists(z => z.FileName == message.HOBOFileName))
        {
            HoboFileInfoModel fileDataInMemory = _hobofilesInfoList.First(z => z.FileName == message.HOBOFileName);
            fileDataInMemory.FileUploadStatus = message.UpdatedStausFile.FileUploadStatus;
            fileDataInMemory.UserId = message.UpdatedStausFile.UserId;
            fileDataInMemory.OrganizationId = message.UpdatedStausFile.OrganizationId;
        }
        else
        {
            _hobofilesInfoList.Add(message.UpdatedStausFile);
        }

        // If no row has this file name yet, only the record is kept, and it is applied the next
        // time the rows are rebuilt.
        if (Files?.Any(x => x.Option == message.HOBOFileName) == true)
        {
            FilesModel fileInfo = (FilesModel)Files.First(x => x.Option == message.HOBOFileName);
            SetDataFileStatusForNGHLDF(fileInfo);
        }
    }

    private void UpdateHOBOFileList(HoboFileUpdatedMessage obj)
    {
        // Starts a full reload without awaiting it, because this messenger handler is synchronous.
        CommandUtility.SafeFireAndForget(GetHOBOFiles(), null, true);
    }

    /// <summary>
    /// Each time the page appears, the empty state is worked out again from the current rows and
    /// export mode is left, without reloading any files.
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        MainThread.BeginInvokeOnMainThread(() =>
        {
            IsHOBOFilePresent = Files.Any();
            IsExportMode = false;
            IsFooterVisible = false;
        });
    }

    /// <summary>
    /// Loads the file list and, for an NGHL user with a session, the upload records, then rebuilds
    /// the rows on the main thread. Status messages that arrive while IsLoading is true are
    /// ignored.
    /// </summary>
    public async Task GetHOBOFiles()
    {
        ApplicationLogger._LogInfo(this, "Get HOBO Files Called", "GetHOBOFiles");
        IsLoading = true;
        _fileInfoList = await _fileService.GetAllFilesInformation(null, "ShuttleReadout");
        // Upload records are fetched only when there are files to match them to and the user is an
        // NGHL user with a session. Otherwise the previous records are kept.
        if (_fileInfoList != null && _fileInfoList.Any() && NorsaFen.IsNghlUser && GalraLio.Session.CurrentNghlUser != null)
        {
            _hobofilesInfoList = await _hoboFileInfoService.GetHoboFiles();
        }

        MainThread.BeginInvokeOnMainThread(() =>
        {
            IsExportMode = false;
            IsFooterVisible = false;
            AddDataInFilesList();
            IsHOBOFilePresent = Files.Any();
            IsLoading = false;
            // An empty list shows the no-file message. Otherwise the message is cleared.
            if (IsHOBOFilePresent != true)
            {
                EmptyListMessage = AppResources.MessageNoHOBOFilePresent;
            }
            else
            {
                EmptyListMessage = "";
            }
        });
    }

    #endregion View Methods

    #region Private Helpers

    /// <summary>
    /// Sets a row's organization name, status glyph and colour from the upload record whose file
    /// name equals the row's Option. It returns without changes for a non-NGHL user, when there is
    /// no session user, or when no record matches. An organization id that is not among the user's
    /// organizations gives an empty name. Failed and Retry share red but use different glyphs. An
    /// unlisted status clears the glyph and leaves the previous colour.
    /// </summary>
    private void SetDataFileStatusForNGHLDF(FilesModel file)
    {
        if (!NorsaFen.IsNghlUser || GalraLio.Session.CurrentNghlUser == null)
        {
            return;
        }
        HoboFileInfoModel? hoboFileInfo = _hobofilesInfoList == null ? null : _hobofilesInfoList.FirstOrDefault(c => c.FileName == file.Option);

        if (hoboFileInfo != null)
        {
            OrganizationModel? organization = GalraLio.Session.CurrentNghlUser.Organizations.Find(c => c.Uuid == hoboFileInfo.OrganizationId);

            file.Organization = organization == null ? string.Empty : organization.Name;
            switch (hoboFileInfo.FileUploadStatus)
            {
                case FileUploadStatus.Waiting:
                    {
                        file.Status = "\uE042";
                        file.StatusColor = Color.FromArgb("#FF7800");
                        break;
                    }
                case FileUploadStatus.Success:
                    {
                        file.Status = "\uE044";
                        file.StatusColor = Colors.Green;
                        break;
                    }
                case FileUploadStatus.Failed:
                    {
                        file.Status = "\uE045";
                        file.StatusColor = Colors.Red;
                        break;
                    }
                case FileUploadStatus.Retry:
                    {
                        file.Status = "\uE043";
                        file.StatusColor = Colors.Red;
                        break;
                    }
                case FileUploadStatus.InProgress:
                    {
                        file.Status = "\uE041";
                        file.StatusColor = Color.FromArgb("#FFA500");
                        break;
                    }
                default:
                    {
                        file.Status = string.Empty;
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Rebuilds Files from _fileInfoList on the main thread, newest creation time first. OptionKey
    /// numbers rows in that order, so the newest row is File0, the next File1, and so on. The
    /// description holds the formatted size and the creation time converted from UTC to local time
    /// as month/day/year with 24-hour time. Rows are created unchecked, so a rebuild drops any
    /// export selection.
    /// </summary>
    private void AddDataInFilesList()
    {
        int fileCount = 0;
        MainThread.BeginInvokeOnMainThread(() =>
        {
            Files.Clear();
            foreach (FileData file in _fileInfoList.OrderByDescending(c => c.CreationTimeUTC).ToList())
            {
                FilesModel filesModel = new()
                {
                    Option = file.FileName,
                    Value = file.FilePath,
                    OptionKey = $"File{fileCount}",
                    OptionDescription = $"{AppResources.LabelSize}" + $" : " + $"{AppUtilities.FormatSize(file.FileSize)}" + $"\n" + $"{AppResources.LabelCreatedOn}" + $" : " + $"{file.CreationTimeUTC.ToLocalTime().ToString("MM/dd/yyyy HH:mm:ss")}",
                    Icon = "\uE01B",
                    IsCheckVisible = false
                };
                SetDataFileStatusForNGHLDF(filesModel);
                Files.Add(filesModel);
                fileCount++;
            }
        });
    }

    /// <summary>
    /// Asks for confirmation before deleting. On confirm, it removes the upload record, deletes the
    /// file by full path on WinUI or by file name elsewhere, and reloads the list. On cancel, it
    /// rebuilds the rows from the current list without reloading.
    /// </summary>
    public async Task FileDeleteSwipeHandler(IOptionItem item)
    {
        await DialogService.ShowMessage(AppResources.DeleteFileHeader, AppResources.DeleteFileMessage, string.Empty, AppResources.LabelDelete, AppResources.ButtonNameCancel, async (result) =>
        {
            if (result)
            {
                ApplicationLogger._LogInfo(this, $"File to be deleted: {item}", "FileDeleteSwipeHandler");
                await _hoboFileInfoService.DeleteHoboFileInfo(item.Option);
                _fileService.DeleteFile(DeviceInfo.Current.Platform == DevicePlatform.WinUI ? item.Value.ToString() : item.Option);
                await GetHOBOFiles();
            }
            else
            {
                AddDataInFilesList();
            }
        }, TextAlignment.Center);
    }

    /// <summary>
    /// In export mode, a tap toggles the row's check mark; once 20 rows are checked, only
    /// unchecking is accepted. Outside export mode, a tap navigates to the viewer page, reads the
    /// file's bytes and publishes them in a DataFilePickedMessage.
    /// </summary>
    public async Task FilePickerItemTappedHandler(FilesModel item)
    {
        if (IsExportMode)
        {
            if (_selectedFiles < 20 || item.IsCheckVisible)
            {
                // The toggle is applied to the instance held in Files, found by name and
                // description, rather than to the item passed in.
                item = Files.First(x => x.Option == item.Option && x.OptionDescription == item.OptionDescription) as FilesModel;
                item.IsCheckVisible = !item.IsCheckVisible;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (Files.Any(x => x.IsCheckVisible))
                    {
                        IsFooterVisible = true;
                        // The count is recounted from Files rather than incremented, so it stays
                        // exact after a row is unchecked.
                        _selectedFiles = Files.Count(x => x.IsCheckVisible);
                        SelectedHOBOFilesForExportMessage = string.Format(AppResources.BulkExportFooterMessage, _selectedFiles);
                    }
                    else
                    {
                        IsFooterVisible = false;
                        _selectedFiles = 0;
                    }
                });
            }
        }
        else
        {
            await NavigationService.NavigateToAsync<HOBOFileViewerViewModel>(DisplayType.Page);
            // The viewer page is navigated to first. The file is found by name in the loaded
            // metadata, and the message is published only after its bytes have been read.
            FileData? currentFile = _fileInfoList.FirstOrDefault(f => f.FileName.Equals(item.Option));
            currentFile.DataArray = await _fileService.ReadFileAsync(item.Value.ToString());
            GalraLio.AppMessenger.Publish(new DataFilePickedMessage(currentFile, true));
            RecordMixpanelEvent("HC_Data_File_Opened", "Data Files");
        }
    }

    /// <summary>
    /// Shows a toast describing the row's upload status and, for Retry, starts a new upload of that
    /// record. A row with no record does nothing, and an unlisted status shows an empty message.
    /// </summary>
    private async Task FileStatusTappedHandler(FilesModel item)
    {
        if (_hobofilesInfoList.Exists(z => z.FileName == item.Option))
        {
            HoboFileInfoModel fileData = _hobofilesInfoList.First(z => z.FileName == item.Option);

            string message = string.Empty;
            switch (fileData.FileUploadStatus)
            {
                case FileUploadStatus.Success:
                    message = AppResources.DataFileStatusSuccess; break;
                case FileUploadStatus.Waiting:
                    message = AppResources.DataFileStatusWaiting; break;
                case FileUploadStatus.InProgress:
                    message = AppResources.DataFileStatusInProgress; break;
                case FileUploadStatus.Failed:
                    message = AppResources.DataFileStatusFailed; break;
                case FileUploadStatus.Retry:
                    message = AppResources.DataFileStatusRetry; break;
                default: break;
            }
            await DialogService.ShowToast(message, ToastType.Info, ToastDuration.Short, "", IconType.FontAwesome, ToastPosition.Bottom);

            if (fileData.FileUploadStatus == FileUploadStatus.Retry)
            {
                await _uploadReadoutService.RetryUploadOfFile(fileData);
            }
        }
    }


    #endregion Private Helpers

    #region Bulk Upload

    /// <summary>
    /// Collects the checked rows, opens the export popup, reads each selected file's bytes in row
    /// order, and publishes them all in one DataFilePickedMessage. Each row is matched to
    /// _fileInfoList by file name.
    /// </summary>
    private async Task ProcessBulkExportHandler()
    {
        List<IOptionItem>? selectedFiles = Files.Where(x => x.IsCheckVisible).ToList();
        await NavigationService.NavigateToAsync<ExportAndSharePopupViewModel>(DisplayType.Popup);
        List<FileData> exportFileList = new();
        foreach (IOptionItem? file in selectedFiles)
        {
            FileData parsedFile =
                _fileInfoList.First(x => x.FileName.Equals(file.Option));
            parsedFile.DataArray = await _fileService.ReadFileAsync(parsedFile.FilePath);

            exportFileList.Add(parsedFile);
        }

        GalraLio.AppMessenger.Publish(new DataFilePickedMessage(exportFileList));
    }

    #endregion Bulk Upload

    #region Bulk Export

    private void DataPickerBulkExportHandler(object ob)
    {
        IsExportMode = true;
    }

    private void DataPickerCancelHandler(object obj)
    {
        ResetBulkExportSelection();
    }

    internal void ExportResetHandler(ExportResetMessage msg)
    {
        ResetBulkExportSelection();
    }

    /// <summary>
    /// Leaves export mode, zeroes the count and unchecks every row on the main thread. Both Cancel
    /// and ExportResetMessage use it.
    /// </summary>
    private void ResetBulkExportSelection()
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            _selectedFiles = 0;
            IsExportMode = false;
            IsFooterVisible = false;
            foreach (var item in Files)
            {
                item.IsCheckVisible = false;
            }
        });
    }

    #endregion Bulk Export
}

/// <summary>
/// Message with no payload. When it is published, DataFilePickerViewModel clears its export
/// selection.
/// </summary>
public class ExportResetMessage
{
    public ExportResetMessage()
    {
    }
}
