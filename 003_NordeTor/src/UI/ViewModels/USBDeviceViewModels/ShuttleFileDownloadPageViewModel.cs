using System.Threading;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Logs;

namespace NordeTor.UI.ViewModels.USBDeviceViewModels;

/// <summary>
/// ViewModel for the Shuttle File Download screen,
/// modified to download the selected banks in the Download All button.
/// </summary>
public class ShuttleFileDownloadPageViewModel : BaseViewModel
{
    /// <summary>
    /// The cancellation token source responsible for cancelling the download of banks.
    /// </summary>
    private CancellationTokenSource downloadCancellationTokenSource;

    /// <summary>
    /// The _logger class instance.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Service class instance for save files.
    /// </summary>
    private readonly IFileService _fileService;

    /// <summary>
    /// Base Folder Name for Storing Files.
    /// </summary>
    private string folderName;

    /// <summary>
    /// Total number of banks to be downloaded.
    /// </summary>
    private int _shuttleWrittenBanks;

    /// <summary>
    /// Collection of files to be downloaded.
    /// </summary>
    public List<ShuttleDataFile> FilesList { get; set; } = new List<ShuttleDataFile>();

    /// <summary>
    /// Instance of type <see cref="Device"/> class.
    /// </summary>
    public Device TelnotroDevice;

    /// <summary>
    /// Instance of type <see cref="ShuttleDownloadFilesListViewModel"/> class.
    /// </summary>
    private ShuttleDownloadFilesListViewModel shuttleDownloadFilesListVM;

    /// <summary>
    /// The _is download completed.
    /// </summary>
    private bool _isDownloadCompleted;

    /// <summary>
    /// Represents files added to the download queue.
    /// </summary>
    private List<ShuttleDataFile> _queueddownloads = [];

    /// <summary>
    /// Text representing number of file added to the download queue.
    /// </summary>
    private string _queueCountText;

    /// <summary>
    /// The _is busy.
    /// </summary>
    private bool _isBusy;

    /// <summary>
    /// The _page title.
    /// </summary>
    private string _title;

    /// <summary>
    /// Gets the connected Shuttle device.
    /// </summary>
    public IDeviceInfo DeviceInfo => GalraLio.Session.ConnectedDevice;

    /// <summary>
    /// Flag which decided whether to delete the banks post downloading.
    /// </summary>
    public bool DeleteAfterDownload { get; set; }

    /// <summary>
    /// Returns true if the download queue is not empty.
    /// </summary>
    public bool ShouldShowQueuedDownloadsList
    {
        // Reads the same list the download loop walks, so it turns false once the list is cleared
        // on cancel.
        get { return QueuedDownloads.Count > 0; }
    }

    /// <summary>
    /// Get or set the files added to the download queue.
    /// </summary>
    public List<ShuttleDataFile> QueuedDownloads
    {
        get => _queueddownloads;
        set => SetProperty(ref _queueddownloads, value);
    }

    /// <summary>
    /// Get or sets a value whether download has completed.
    /// </summary>
    public bool IsDownloadComplete
    {
        get => _isDownloadCompleted;
        set => SetProperty(ref _isDownloadCompleted, value);
    }

    /// <summary>
    /// Get or set the number of files to be downloaded.
    /// </summary>
    public string QueueCountText
    {
        get => _queueCountText;
        set => SetProperty(ref _queueCountText, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is busy.
    /// </summary>
    /// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// Gets or sets the page title.
    /// </summary>
    /// <value>The page title.</value>
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// Command to cancel the bulk download process.
    /// </summary>
    public ICommand CancelCommand { get; set; }

    /// <summary>
    /// The Count Of the completed downloads.
    /// </summary>
    int completedCount = 0;

#pragma warning restore
    /// <summary>
    /// Initializes a new instance of the <see cref="ShuttleFileDownloadPageViewModel" /> class.
    /// </summary>
    public ShuttleFileDownloadPageViewModel()
    {
        _logger = NorsaFen.Current.GetInstance<ILogger>("");
        _fileService =
            Bootstrapper.Container.GetInstance<IFileService>();
        TelnotroDevice = DeviceInfo.Device as Device;
        CancelCommand = new Microsoft.Maui.Controls.Command(HandleCancelCommand);
    }

    /// <summary>
    /// Called before the page appears on screen, initializes the list of
    /// banks and default content,
    /// </summary>
    public override async void OnAppearing()
    {
        base.OnAppearing();
        // The folder name is fixed once per appearance, so every bank in this run is saved into
        // the same readout folder. Colons from the zone offset are swapped for underscores because
        // they are not valid in file names.
        var now = DateTime.Now;
        var fileDate = now.ToString("MM_dd_yy_hh_mm_ss_tt_'GMT'zzz")
            .Replace(":", "_");
        folderName = "ShuttleReadout\\ShuttleReadout" + fileDate;
        await InitializePage();
    }

    /// <summary>
    /// Prepares the download queue and starts downloading the banks.
    /// </summary>
    public async Task InitializePage()
    {
        IsBusy = true;
        // This is the same list instance as FilesList, not a copy, so clearing one list on cancel
        // also clears the other.
        QueuedDownloads = FilesList;
        shuttleDownloadFilesListVM =
            Bootstrapper.Container.GetInstance<ShuttleDownloadFilesListViewModel>();
        QueuedDownloads.ForEach(x =>
        {
            x.Status = AppResources.DownloadStatusWaiting;
            x.Progress = 0;
        });
        // Copied once here; later decrements after a successful delete change only the count held
        // by the files list view model, not this field.
        _shuttleWrittenBanks =
            shuttleDownloadFilesListVM.ShuttleWrittenBanks;
        IsDownloadComplete = false;
        UpdateValues();
        // A new source is made on each visit so that a cancel from an earlier run does not stop
        // this one.
        downloadCancellationTokenSource = new CancellationTokenSource();
        await StartDownload(downloadCancellationTokenSource);
        IsBusy = false;
    }

    /// <summary>
    /// Handles the event by the user tapping the Cancel button.
    /// </summary>
    private void HandleCancelCommand(object obj)
    {
        CommandUtility.SafeFireAndForget(
            ConfirmToCancelBulkDownloadProcess());
    }

    /// <summary>
    /// Confirm to cancel bulk download process.
    /// </summary>
    private async Task ConfirmToCancelBulkDownloadProcess()
    {
        // A confirm is shown only while banks are still downloading. After completion, Cancel just
        // closes.
        if (!IsDownloadComplete)
        {
            await DialogService.ShowMessage(AppResources.TitleConfirm,
                AppResources.ShuttleDownloadCancelTitle, "",
                AppResources.ButtonNameYes, AppResources.ButtonNameNo,
                async void (result) =>
                {
                    if (result)
                    {
                        CancelFileDownloadProcess();
                    }
                },
                TextAlignment.Center);
        }
        else
        {
            CancelFileDownloadProcess();
        }
    }

    /// <summary>
    /// Cancels the file download process.
    /// </summary>
    internal void CancelFileDownloadProcess()
    {
        // The loop checks the token only between blocks and banks, so a READ or save already in
        // progress finishes first.
        downloadCancellationTokenSource?.Cancel();
        FilesList.Clear();
        QueuedDownloads.Clear();

        // Cancel all Downloads .
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            await NavigationService.HideDialog();
        });
    }

    /// <summary>
    /// Starts the download.
    /// </summary>
    /// <returns>The download.</returns>
    /// <param name="cancellationTokenSource">Cancellation token source.</param>
    private async Task StartDownload(
        CancellationTokenSource cancellationTokenSource)
    {
        try
        {
            //stop operations to avoid conflict while downloading.
            if (TelnotroDevice.KeepAliveOperation != null)
            {
                await TelnotroDevice.KeepAliveOperation.StopTask();
            }

            if (TelnotroDevice.SensorInfoOperation != null)
            {
                await TelnotroDevice.SensorInfoOperation
                    .StopTask();
            }


            // The counter starts at 1 so the title reads "1 of N" while the first bank is still
            // downloading. UpdateValues caps it at the list count after the last increment.
            completedCount = 1;
            UpdateValues();
            int iPosImage = 0;
            // Removing from this list while the loop runs would throw, so removal on delete goes
            // to the ShuttleFiles collection of the other view model instead.
            foreach (var file in QueuedDownloads)
            {
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    break;
                }

                file.Status = AppResources.DownloadStatusDownloading;
                // This is a ceiling division into 64-byte blocks. For example, an EndOfFile of 130
                // gives 2 full blocks plus 1 partial block, so 3 reads.
                int iBlocksToRead = file.EndOfFile / 64;
                if ((file.EndOfFile % 64) > 0)
                {
                    iBlocksToRead++;
                }

                _logger.Debug($"StartDownload-Bank No: {file.BankNumber}");
                // The extra 64 bytes leave room for the last block, which is always copied as a
                // full 64 bytes even when the file ends partway through it. With EndOfFile 130 the
                // buffer holds 194 bytes and the final copy fills bytes 128 to 191.
                byte[] byData = new byte[file.EndOfFile + 64];
                file.ShouldShowProgress = true;

                // create a command that is going to select the bank # to download
                var commandSELECTBANK =
                    new CommandSELECTBANK(_logger,
                        (byte)file.BankNumber);
                // The bank must be selected before any READ, because the READ commands carry only
                // an offset inside the bank.
                await TelnotroDevice.ExecuteCommand(commandSELECTBANK,
                    CancellationToken.None);
                bool fileDownloadFailed = false;
                iPosImage = 0;

                // loop to read all the blocks in this bank.
                for (int iLoop = 1; iLoop <= iBlocksToRead; iLoop++)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        fileDownloadFailed = true;
                        break;
                    }

                    // create a command that is going to read a 64 byte block
                    DeviceCommand commandREAD =
                        new CommandREAD(_logger, iPosImage);
                    Task<CommandResponse> commandresponseTask =
                        TelnotroDevice.ExecuteCommand(commandREAD,
                            CancellationToken.None);
                    CommandResponse commandresponse =
                        await commandresponseTask;

                    // A non-OK status ends this bank without saving or clearing it.
                    if (commandresponse.CommandStatus == STATUS_CODES.STATUS_OK)
                    {
                        // process result
                        try
                        {
                            // This throws if ResponseData is shorter than 64 bytes. That aborts
                            // only this bank and skips saving and clearing it.
                            Array.ConstrainedCopy(
                                commandresponse.ResponseData,
                                0, byData, iPosImage, 64);
                            file.Progress = Math.Round(
                                (double)iLoop / iBlocksToRead * 100, 1);
                        }
                        catch (Exception e)
                        {
                            // read form unit failed, clear everything and end operation
                            _logger.Error(
                                "StartDownload-CommandREAD: failed " +
                                e.Message + ", StartDownload abandoned");
                            fileDownloadFailed = true;
                            break;
                        }

                        iPosImage += 64;
                    }
                    else
                    {
                        _logger.Error(
                            "StartDownload-CommandREAD: failed status " +
                            commandresponse.CommandStatus + ", StartDownload abandoned");
                        fileDownloadFailed = true;
                        break;
                    }
                }

                // save data file to disk
                if (!fileDownloadFailed)
                {
                    UpdateValues();
                    // The buffer is saved at its full length, including the 64 bytes of padding
                    // past EndOfFile.
                    await _fileService.PickSaveFile(byData,
                        file.DownloadFileName, folderName);
                    file.Progress = 100;
                    file.Status = AppResources.MessageReadoutCompleted;

                    //Clear bank from memory.
                    try
                    {
                        // create a command that is going to CLEAR the bank we finished reading
                        var commandSetBankSelectRead =
                            new CommandSETBANKREAD(_logger,
                                (byte)file.BankNumber);
                        Task<CommandResponse> commandresponseTask =
                            TelnotroDevice.ExecuteCommand(
                                commandSetBankSelectRead,
                                CancellationToken.None);
                        var response = await commandresponseTask;
                        // FirstOrDefault gives null if the bank is no longer in ShuttleFiles. The
                        // outer catch then logs that as a failed delete.
                        if (response.CommandStatus == STATUS_CODES.STATUS_OK)
                        {
                            //Mark the bank as offloaded.
                            shuttleDownloadFilesListVM.ShuttleFiles
                                .FirstOrDefault(x => x.BankNumber
                                                     == file.BankNumber)
                                .IsOffloaded = true;
                        }

                        //Delete the bank after downloading only if the user chose to delete it.
                        if (DeleteAfterDownload)
                        {
                            //give some time to the bank to be marked as Offloaded.
                            await Task.Delay(200);
                            // One retry is made. The bank is removed from the list and the
                            // written-bank count is decremented only after a delete reports OK.
                            bool deleteSucceeded =
                                await ExecuteDeleteBank(file.BankNumber);
                            if (!deleteSucceeded)
                            {
                                //try again to clear the bank from memory if the first attempt failed.
                                deleteSucceeded =
                                    await ExecuteDeleteBank(file.BankNumber);
                            }

                            //Remove only from list upon memory cleared success.
                            if (deleteSucceeded)
                            {
                                shuttleDownloadFilesListVM
                                    .ShuttleWrittenBanks--;
                                shuttleDownloadFilesListVM.ShuttleFiles.Remove(
                                    file);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        ApplicationLogger._LogError(_logger,
                            $"Failed to delete File no: {file.BankNumber}. {ex.Message}",
                            "", "StartDownload");
                    }
                }

                completedCount++;
                UpdateValues();
            }
        }
        catch (Exception e)
        {
            _logger.Error("StartDownload: failed " + e.Message);
        }
        finally
        {
            //Download completed, Resume keep alive and sensor info operations
            if (TelnotroDevice.KeepAliveOperation != null)
            {
                // This runs even after an exception or a cancel, so the polling that was stopped
                // before the download always resumes.
                await TelnotroDevice.KeepAliveOperation.StartTask();
            }

            if (TelnotroDevice.SensorInfoOperation != null)
            {
                await TelnotroDevice.SensorInfoOperation
                    .StartTask();
            }

            // Setting this before UpdateValues switches the title to the completed message and
            // makes Cancel close the dialog without a confirm.
            IsDownloadComplete = true;
            UpdateValues();
        }
    }

    /// <summary>
    /// Executes the single bank file deletion.
    /// </summary>
    /// <returns>The delete bank.</returns>
    /// <param name="bankNumber">Bank number.</param>
    private async Task<bool> ExecuteDeleteBank(int bankNumber)
    {
        var commandDeleteSelectedBank =
            //Delete single Bank
            new CommandDELETESELECTEDBANK(_logger, (byte)bankNumber);
        Task<CommandResponse> commandresponseTask =
            TelnotroDevice.ExecuteCommand(commandDeleteSelectedBank,
                CancellationToken.None);
        var deleteBankResponse = await commandresponseTask;
        return deleteBankResponse.CommandStatus == STATUS_CODES.STATUS_OK;
    }

    /// <summary>
    /// Call the events to raise PropertyChanged events.
    /// </summary>
    public void UpdateValues()
    {
        // Math.Min keeps the title from showing more done than the total, because completedCount
        // starts at 1 and is incremented after each bank.
        Title = IsDownloadComplete == false
            ? string.Format(AppResources.ShuttleDownloadProgressTitle,
                Math.Min(completedCount, FilesList.Count), FilesList.Count)
            : AppResources.MessageReadoutCompleted;

        QueueCountText = string.Format(
            AppResources.BulkDownloadQueuedTitle, QueuedDownloads.Count);
        OnPropertyChanged(nameof(QueuedDownloads));
        OnPropertyChanged(nameof(ShouldShowQueuedDownloadsList));
    }
}
