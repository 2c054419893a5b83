/*
 * Lists the data files stored in the banks of a connected shuttle device and lets the user select,
 * download or delete them. On appearing, InitializePage calls ReadShuttleBanks. That method reads
 * bank 0's 2048-byte index and sends three GETANALOG queries, whose second and third results are
 * bit masks of present and offloaded banks. It then selects each flagged bank and walks its header
 * tags through the shared m_byLoggerData buffer, with ReadNextHeaderBlocks fetching further
 * 64-byte blocks on demand. Each bank becomes a ShuttleDataFile in ShuttleFiles, sorted by launch
 * time. The keep-alive and sensor-info operations are stopped before device traffic and restarted
 * in finally blocks, while the selection flags keep the group checkboxes and per-file checks in
 * step.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Commands;
using LorraVex.Commands.USBCommands;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Utilities;
using Syncfusion.Maui.Inputs;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;
using Colors = Microsoft.Maui.Graphics.Colors;using System.ComponentModel;
using NordeTor.UI.Converters;
using Syncfusion.Maui.Gauges;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.USBDeviceViewModels;

public class ShuttleDownloadFilesListViewModel : BaseViewModel
{
    /// <summary>
    /// Read from the session on every access; its SerialNumber prefixes each DownloadFileName built
    /// in ReadShuttleBanks.
    /// </summary>
    public IDeviceInfo DeviceInfo { get => GalraLio.Session.ConnectedDevice; }
    private readonly ILogger _logger;
    /// <summary>
    /// Captured once in the constructor with an "as" cast, so it is null when the connected device
    /// is not a Device; every device call below dereferences it without a check.
    /// </summary>
    public Device OnsetDevice;

    private bool _isBusy;
    private bool _singleFileSelected;
    private int _bankIndex;

    private bool _selectNewFiles;
    private bool _selectAlreadyDownloadedFiles;
    /// <summary>
    /// Size of one CommandREAD block; every read copies exactly this many bytes, and all address
    /// arithmetic steps by it.
    /// </summary>
    private int _expectedReadResponseSize = 64;
    private int _shuttleMaxBanks;
    private int _shuttleWrittenBanks;
    private int _shuttleCurrentBank;
    private string _loadingMessage;
    private bool _deleteFilesOnDownload;

    private ObservableCollection<ShuttleDataFile> _shuttlefiles;
    /// <summary>
    /// Holds one bank's header bytes indexed by device address, so the byte at address A sits at
    /// index A; only addresses below 1024 fit.
    /// </summary>
    private byte[] m_byLoggerData = new byte[1024];

    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// Setting this from the UI checks or unchecks every not-yet-offloaded file with a known device
    /// type; FileSelected sets it only to mirror the current checks.
    /// </summary>
    public bool SelectNewFiles
    {
        get => _selectNewFiles;
        set
        {
            // FileSelected raises _singleFileSelected while it recomputes this flag, so the
            // recomputed value does not overwrite the file checks it was derived from.
            if (!_singleFileSelected)
            {
                // Entries built from a corrupt header have an empty DeviceType, so this group
                // toggle never checks them.
                ShuttleFiles?.Where(x => !x.IsOffloaded && !string.IsNullOrEmpty(x.DeviceType)).ForEach(x => x.IsChecked = value);
            }
            SetProperty(ref _selectNewFiles, value);
        }
    }

    public bool SelectAlreadyDownloadedFiles
    {
        get => _selectAlreadyDownloadedFiles;
        set
        {
            if (!_singleFileSelected)
            {
                // Offloaded files are toggled regardless of DeviceType.
                ShuttleFiles?.Where(x => x.IsOffloaded).ForEach(x => x.IsChecked = value);
            }
            SetProperty(ref _selectAlreadyDownloadedFiles, value);
        }
    }

    public int ShuttleMaxBanks
    {
        get => _shuttleMaxBanks;
        set => SetProperty(ref _shuttleMaxBanks, value);
    }

    public int ShuttleWrittenBanks
    {
        get => _shuttleWrittenBanks;
        set => SetProperty(ref _shuttleWrittenBanks, value);
    }

    public int ShuttleCurrentBank
    {
        get => _shuttleCurrentBank;
        set => SetProperty(ref _shuttleCurrentBank, value);
    }
	
	public string LoadingMessage
    {
        get => _loadingMessage;
        set => SetProperty(ref _loadingMessage, value);
    }

    public bool DeleteFilesOnDownload
    {
        get => _deleteFilesOnDownload;
        set => SetProperty(ref _deleteFilesOnDownload, value);
    }

    public ObservableCollection<ShuttleDataFile> ShuttleFiles 
    {

        get => _shuttlefiles;
        set => SetProperty(ref _shuttlefiles , value);
    
        }

    public ICommand DownloadCommand { get; set; }

    public ICommand DeleteCommand { get; set; }

    public ICommand FileSelectedCommand { get; set; }

    public ICommand SelectDownloadedCommand { get; set; }

    public ICommand SelectNotDownloadedCommand { get; set; }

    public ICommand DeleteAfterDownloadCommand { get; set; }
        
    public ShuttleDownloadFilesListViewModel()
    {
        _logger = NorsaFen.Current.GetInstance<ILogger>();

        OnsetDevice = DeviceInfo.Device as Device;

        // Each group command flips its flag, and the flag's setter then pushes the new value onto
        // the matching files.
        DownloadCommand = new Command(DownloadFilesAsync);
        DeleteCommand = new Command(DeleteFilesAsync);
        SelectDownloadedCommand = new Command(() => SelectAlreadyDownloadedFiles = !SelectAlreadyDownloadedFiles);
        SelectNotDownloadedCommand = new Command(() => SelectNewFiles = !SelectNewFiles);
        DeleteAfterDownloadCommand = new Command(() => DeleteFilesOnDownload = !DeleteFilesOnDownload);
        // The handler is synchronous; a parameter that is not a ShuttleDataFile arrives as null.
        FileSelectedCommand = new Command(async (obj) => FileSelected(obj as ShuttleDataFile));
    }

    /// <summary>
    /// async void, so an exception thrown by InitializePage is not observed by the caller.
    /// </summary>
    public override async void OnAppearing()
    {
        base.OnAppearing();
        await InitializePage();
    }

    /// <summary>
    /// Pass false to keep the current ShuttleMaxBanks and ShuttleWrittenBanks; ReadShuttleBanks
    /// still rewrites the device's BanksWritten property.
    /// </summary>
    public async Task InitializePage(bool shouldUpdateBanks = true)
    {
        IsBusy = true;

        // Replaced before reading so the page shows no stale entries while the banks load.
        ShuttleFiles = new ObservableCollection<ShuttleDataFile>();

        if (shouldUpdateBanks)
        {
            ShuttleMaxBanks = ((IProperties)OnsetDevice.Properties).NumberOfBanks.Value;
            ShuttleWrittenBanks = ((IProperties)OnsetDevice.Properties).BanksWritten.Value;
        }

        await ReadShuttleBanks();

        // The chained assignment runs right to left: DeleteFilesOnDownload is cleared first, then
        // SelectAlreadyDownloadedFiles and SelectNewFiles, whose setters also uncheck their files.
        SelectNewFiles = SelectAlreadyDownloadedFiles = DeleteFilesOnDownload = false;
        IsBusy = false;
    }

    private async void DeleteFilesAsync()
    {
        // Records an analytics event before any file is checked or confirmed.
        RecordMixpanelEvent("HC_Delete_Shuttle_Files", "Shuttle Download", GetDeviceAnalyticsProperties(OnsetDevice));

        _logger.Debug("Deleting Files from shuttle");

        try
        {
            // Both periodic operations are stopped before the delete commands, and the finally
            // block restarts them even on failure.
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StopTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StopTask();
            }

            // A snapshot list, so removing entries from ShuttleFiles during the loop does not
            // disturb this enumeration.
            List<ShuttleDataFile> selectedFiles = ShuttleFiles.Where(x => x.IsChecked).ToList();

            if (selectedFiles.Count > 0)
            {
                await DialogService.ShowMessage(AppResources.DeleteFileHeader, AppResources.DeleteFileMessage, "", AppResources.ButtonYes, AppResources.ButtonNo, async (choice) =>
                {
                    if (choice)
                    {
                        // The returned ID identifies the progress dialog that each
                        // DialogStateChangedMessage updates.
                        Guid iD = await DialogService.ShowInderminate(AppResources.DeletingShuttleFiles, AppResources.DeletingShuttleFiles);

                        var stateChangedMessage = new DialogStateChangedMessage()
                        {
                            ID = iD,
                        };

                        bool _deleted = false;
                        int numberDeleted = 0;
                        foreach (var file in selectedFiles)
                        {
                            // numberDeleted counts attempts, not successes: with three files
                            // selected the texts show 1, 2 and 3 of 3.
                            stateChangedMessage.Message = string.Format(AppResources.DeletexofyFile, ++numberDeleted, selectedFiles.Count());

                            GalraLio.AppMessenger.Publish(stateChangedMessage);

                            await Task.Delay(200);
                            // The command is sent by BankNumber, which is the file's position in
                            // the index list, not the bank number used when reading.
                            _deleted = await ExecuteDeleteCommand(file.BankNumber);

                            // A failed delete is retried exactly once; a second failure leaves the
                            // file listed.
                            if (!_deleted)
                            {
                                //Run it again.
                                _deleted = await ExecuteDeleteCommand(file.BankNumber);
                            }


                            if (_deleted)
                            {
                                // The collection and the bound counter change on the main thread;
                                // the entry is located again by BankNumber, and FirstOrDefault
                                // yields null when none matches.
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    ShuttleFiles.Remove(ShuttleFiles.FirstOrDefault(x => x.BankNumber == file.BankNumber));

                                    --ShuttleWrittenBanks;
                                });
                            }
                        }

                        await MainThread.InvokeOnMainThreadAsync(() => NavigationService.HideDialog());

                        // _deleted holds only the last file's outcome, so the error message
                        // depends on that file alone.
                        if (!_deleted)
                        {
                            DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorDeletingShuttleFiles, "", AppResources.ButtonOK);
                        }
                        stateChangedMessage = null;
                    }
                }, Microsoft.Maui.TextAlignment.Center);
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"DeleteFilesAsync: failed " + ex.Message);
        }
        finally
        {
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StartTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StartTask();
            }
        }
    }

    /// <summary>
    /// The bank number is cast to a byte, so only its low 8 bits reach the device.
    /// </summary>
    private async Task<bool> ExecuteDeleteCommand(int bankNumber)
    {
        CommandDELETESELECTEDBANK commandDelete = new CommandDELETESELECTEDBANK(_logger, (byte)bankNumber);

        CommandResponse response = await OnsetDevice.ExecuteCommand(commandDelete, CancellationToken.None);

        // True only for STATUS_OK; any other status counts as a failed delete.
        return response.CommandStatus == STATUS_CODES.STATUS_OK; 
    }

    private async void DownloadFilesAsync()
    {
        // With nothing checked, no event is recorded and nothing happens.
        if (ShuttleFiles.Any(x => x.IsChecked))
        {
            RecordMixpanelEvent("HC_Download_Shuttle_Files", "Shuttle Download", GetDeviceAnalyticsProperties(OnsetDevice));

            // MUST SHOW FIRST SO NAV DOESNT FAIL
            if (DeleteFilesOnDownload)
            {
                // Answering No leaves the page without navigating.
                await DialogService.ShowMessage(AppResources.DeleteFileHeader, AppResources.DeleteFileAfterDownload, "", AppResources.ButtonYes, AppResources.ButtonNo, async (choice) =>
                {
                    if (choice)
                    {
                        await GoToDownloadsPopup();
                    }
                }, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                await GoToDownloadsPopup();
            } 
        }
    }

    private async Task GoToDownloadsPopup()
    {
        // Where is deferred, so the receiving page enumerates it later and sees the IsChecked
        // values at that moment.
        var selectedFiles = ShuttleFiles.Where(x => x.IsChecked);

        // The popup receives a tuple of the checked files and the delete-after-download flag.
        await NavigationService.NavigateToAsync<ShuttleFileDownloadPageViewModel>((selectedFiles, DeleteFilesOnDownload) , DisplayType.Popup);
    }

    private void FileSelected(ShuttleDataFile shuttleDataFile)
    {
        _singleFileSelected = true;

        // Flips only this file; the group flags below are then derived from all files.
        shuttleDataFile.IsChecked = !shuttleDataFile.IsChecked;

        // All returns true on an empty sequence, so with no new files this flag becomes true.
        // Bad-header entries are counted here even though the group toggle never checks them.
        SelectNewFiles = ShuttleFiles.Where(x => !x.IsOffloaded).All(x => x.IsChecked);

        SelectAlreadyDownloadedFiles = ShuttleFiles.Where(x => x.IsOffloaded).All(x => x.IsChecked);

        // Cleared so that later UI toggles of the group flags propagate to the files again.
        _singleFileSelected = false;
    }

    /// <summary>
    /// Loads the index from bank 0, then each present or offloaded bank's header, into
    /// ShuttleFiles. Errors are logged and not rethrown.
    /// </summary>
    private async Task ReadShuttleBanks()
    {
        var device = OnsetDevice;

        LoadingMessage = AppResources.FetchingfromShuttleStarted;

        int iEndOfData;

        try
        {
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StopTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StopTask();
            }

            // first select primary HOBO
            var commandSELECTBANK = new CommandSELECTBANK(_logger, 0);
            // Bank 0 is selected before the index read; the response status of this command is not
            // checked.
            await OnsetDevice.ExecuteCommand(commandSELECTBANK, CancellationToken.None);

            byte[] byIndexData = new byte[2048];

            // read the first 2K
            int iEndOfIndex = ((IProperties)OnsetDevice.Properties).StartOfIndex.Value;
            // Reading starts at StartOfIndex. For example, with 0x400 the reads go 0x400, 0x440
            // and so on until the address reaches 0xC00.
            iEndOfData = iEndOfIndex;
            int iOffset = 0; 

            // Reads a 2048-byte index from bank 0 in 64-byte steps, 32 reads when all succeed. A
            // failed read ends the index read early.
            while (iEndOfData < iEndOfIndex + 2048)
            {
                DeviceCommand command = new CommandREAD(_logger, iEndOfData);

                var response = await OnsetDevice.ExecuteCommand(command, CancellationToken.None);

                if (response != null && response.CommandStatus == LorraVex.Common.STATUS_CODES.STATUS_OK)
                {
                    try
                    {
                        // ConstrainedCopy throws when the response holds fewer than 64 bytes; the
                        // catch ends the index read and leaves the rest of byIndexData zero.
                        Array.ConstrainedCopy(response.ResponseData, 0, byIndexData, iOffset, _expectedReadResponseSize);
                    }
                    catch (Exception e)
                    {
                        _logger.Error($"CommandREAD: failed {e.Message}, {nameof(ReadShuttleBanks)} abandoned");
                        break;
                    }

                    iEndOfData += _expectedReadResponseSize;
                    iOffset += _expectedReadResponseSize;
                }
                else
                {
                    _logger.Error($"CommandREAD: failed, {nameof(ReadShuttleBanks)} abandoned");
                    break;
                }
            }

            // The index tags are parsed from offset 0 of whatever index bytes were read.
            var headerInformation = HOBOHeaderTagFactory.CreateLoggerSpecificHeaderTagForConstruction(2564).GetHeaderTagList(byIndexData, 0);

            int iBankCount = 0;

            CommandGETANALOG commandGETANALOGDATA = new CommandGETANALOG(_logger, 0);
            // Query 0 is used only for its status. Query 1's value is the present-bank mask and
            // query 2's the offloaded-bank mask.
            var responseGETANALOGDATA = await OnsetDevice.ExecuteCommand(commandGETANALOGDATA, CancellationToken.None);

            CommandGETANALOG commandGETANALOGDATA1 = new CommandGETANALOG(_logger, 1);
            var responseGETANALOGDATA1 = await OnsetDevice.ExecuteCommand(commandGETANALOGDATA1, CancellationToken.None);

            CommandGETANALOG commandGETANALOGDATA2 = new CommandGETANALOG(_logger, 2);
            var responseGETANALOGDATA2 = await OnsetDevice.ExecuteCommand(commandGETANALOGDATA2, CancellationToken.None);

            // Unless all three queries return STATUS_OK, no file is listed and the device's
            // BanksWritten is left unchanged; otherwise it is set to the number of banks listed.
            if (responseGETANALOGDATA.CommandStatus == LorraVex.Common.STATUS_CODES.STATUS_OK && responseGETANALOGDATA1.CommandStatus == LorraVex.Common.STATUS_CODES.STATUS_OK && responseGETANALOGDATA2.CommandStatus == LorraVex.Common.STATUS_CODES.STATUS_OK)
            {
                List<ShuttleDataFile> tempCollection = new List<ShuttleDataFile>();

                // Detemine and created shuttle banks
                int? numBanks = ((IProperties)OnsetDevice.Properties).NumberOfBanks?.Value;

                // Tags 34901 each carry one byte naming a bank; a bank's position in this list
                // becomes its ShuttleDataFile.BankNumber.
                var tags = headerInformation.Where(x => x.GetTagNumber() == 34901).ToList();

                List<byte> endIndex = tags.Select(x => x.GetBytesAsUnsignedInt8()).ToList();


                //somehow this can go over the number of banks which results in out of bounds a few lines later.
                for (byte bank = 1; bank <= numBanks + 1; bank++)
                {
                    // Bit n of each mask stands for bank n. For example, a mask of 0b0110 marks
                    // banks 1 and 2.
                    var bankExists = ((commandGETANALOGDATA1.CommandResponseLong >> bank) & 1) == 1;
                    bool bankIsOffloaded = ((commandGETANALOGDATA2.CommandResponseLong >> bank) & 1) == 1;

                    // Banks that are neither present nor offloaded are skipped and not counted.
                    if (!(bankExists || bankIsOffloaded))
                    {
                        continue;
                    }

                    // load one shuttle bank
                    LoadingMessage = string.Format(AppResources.FetchingShuttleFiles, iBankCount + 1, ShuttleWrittenBanks);
                    // Counts listed banks; it feeds the progress text and, at the end,
                    // BanksWritten.
                    ++iBankCount;

                    var commandSELECTBANK1 = new CommandSELECTBANK(_logger, bank);
                    // Every later CommandREAD addresses the newly selected bank.
                    await OnsetDevice.ExecuteCommand(commandSELECTBANK1, CancellationToken.None);

                    // init
                    iEndOfData = -1;
                    // Upper bound for the header walk, lowered to the data log header's offset
                    // once that tag is found.
                    int _iEndOfData = 65535;
                    // Tag parsing starts at byte 4 of the bank's header; the same offset is passed
                    // to GetHeaderTagList below.
                    int iDtfp = 4;
                    int offset = 0;
                    int iTagNumber = 0;
                    bool bDataLogHeaderTagFound = false;
                    bool bDataAreaSyncHeaderTagFound = false;
                    bool bLightModeHeaderTagFound = false;

                    var lastLaunchTime = DateTime.Now;

                    try
                    {
                        int iTargetAddress = -64;
                        // The current block address (-64) goes first and the tag pointer (4)
                        // second. The helper reads the block at address 0 and returns 0.
                        iTargetAddress = await ReadNextHeaderBlocks(iTargetAddress, iDtfp);

                        if (iTargetAddress == -1)
                        {
                            ApplicationLogger._LogError(_logger, "Could not read from shuttle", null, $"{nameof(ReadShuttleBanks)}");
                        }
                        else
                        {
                            // iEndOfData moves from -1 to 63, the index of the last byte loaded.
                            iEndOfData += _expectedReadResponseSize;
                        }

                        if (iTargetAddress == 0)
                        {
                            UtilityMethods.IsValidHeader(m_byLoggerData, 0xe0);
                        }

                        while (true)
                        {
                            // Each tag begins with a 2-byte tag number at iDtfp.
                            iTagNumber = UtilityMethods.ExtractInteger(m_byLoggerData, iDtfp, 2);

                            // if not a known tag, try to reconstruct the header
                            if (HOBOHeaderTag.m_knownTagList.GetValueOrDefault(iTagNumber) == null)
                            {
                                ApplicationLogger._LogInfo(_logger, $"Header reconstructed, bad tag {iTagNumber.ToString("X")} encountered at = {iDtfp.ToString("X")}", $"{nameof(ReadShuttleBanks)}");
                            }

                            iDtfp += 2; // advance to Field Width tag place

                            // When the width byte lies beyond the loaded bytes, the next block is
                            // fetched first.
                            if (iDtfp + 1 > iEndOfData)
                            {
                                iTargetAddress = await ReadNextHeaderBlocks(iTargetAddress, iDtfp);

                                if (iTargetAddress == -1)
                                {
                                    ApplicationLogger._LogError(_logger, "Could not read from shuttle", null, $"{nameof(ReadShuttleBanks)}");
                                }
                                else
                                {
                                    iEndOfData += _expectedReadResponseSize;
                                }
                            }

                            // A set high bit in the first width byte marks a 2-byte width. For
                            // example, bytes read as 0x8120 become 0x0120, 288 bytes, after the
                            // mask below.
                            int tagFieldWidth = (m_byLoggerData[iDtfp] & 0x80) > 0 ? 2 : 1;
                            int iFieldWidth = UtilityMethods.ExtractInteger(m_byLoggerData, iDtfp, tagFieldWidth);

                            // remove the extended bit
                            if (tagFieldWidth == 2)
                            {
                                iFieldWidth &= 0x7fff;
                            }

                            if (iTagNumber == 0x880D)
                            {
                                // data log header found
                                bDataLogHeaderTagFound = true;
                                // The data log header's value is an address in the bank; the
                                // header walk stops once the loaded bytes reach it.
                                offset = UtilityMethods.ExtractInteger(m_byLoggerData, iDtfp + tagFieldWidth, iFieldWidth);

                                // reset end of data to correct position
                                if (offset < _iEndOfData)
                                {
                                    // Only the smallest offset seen is kept.
                                    _iEndOfData = offset;
                                }
                            }
                            else if (iTagNumber == 0x881D)
                            {
                                bDataAreaSyncHeaderTagFound = true;
                            }
                            else if (iTagNumber == 0x8888)
                            {
                                bLightModeHeaderTagFound = true;
                            }
                            else if (iTagNumber == 0x8811)
                            {
                                bLightModeHeaderTagFound = false;
                            }
                            else if (iTagNumber == 0x88A0)
                            {
                                UtilityMethods.ExtractInteger(m_byLoggerData, iDtfp + tagFieldWidth, iFieldWidth);
                            }
                            else if (iTagNumber == 0xffff) // TAG_INVALID
                            {
                                // OK, we are done collecting tags, bump out and compare what we accumulated
                                if (bDataLogHeaderTagFound && bDataAreaSyncHeaderTagFound && !bLightModeHeaderTagFound)
                                {
                                    break;
                                }

                                // Both paths leave the loop at the invalid tag; the three flags
                                // only decide whether an error is logged.
                                ApplicationLogger._LogError(_logger, "Invalid data received from shuttle", null, $"{nameof(ReadShuttleBanks)}");

                                break;
                            }

                            // Skips the width field and the value. For example, at iDtfp 6 with a
                            // 1-byte width of 4, the next tag starts at 11.
                            iDtfp += iFieldWidth + tagFieldWidth; // advance to next tag

                            if (iDtfp + 1 > iEndOfData)
                            {
                                iTargetAddress = await ReadNextHeaderBlocks(iTargetAddress, iDtfp);

                                if (iTargetAddress == -1)
                                {
                                    ApplicationLogger._LogError(_logger, "Could not read from shuttle", null, $"{nameof(ReadShuttleBanks)}");
                                }
                                else
                                {
                                    // The end moves to the last byte of the block just read; for a
                                    // block at 64 that is 127.
                                    iEndOfData = iTargetAddress + _expectedReadResponseSize - 1;
                                }
                            }

                            // Stops once the loaded bytes reach the data log header's offset. With
                            // no such tag, the bound stays 65535.
                            if (iEndOfData >= _iEndOfData)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only logged; the bank is still listed from whatever header bytes reached
                        // the buffer.
                        ApplicationLogger._LogError(_logger, $"Could not read from shuttle", ex.StackTrace, $"{nameof(ReadShuttleBanks)}");
                    }

                    try
                    {
                        // IndexOf gives -1 when no index tag names this bank.
                        _bankIndex = endIndex.IndexOf((byte)bank);

                        // The bank's header tags are parsed from offset 4 of the buffer filled
                        // above.
                        var headerInformation2 = HOBOHeaderTagFactory.CreateLoggerSpecificHeaderTagForConstruction(2564).GetHeaderTagList(m_byLoggerData, 4);

                        // this is a workaround for the boomerang version not populating these values...
                        var tzName = headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8814)?.GetBytesAsString() ?? TimeZoneInfo.Local.Id;

                        // All data bytes of tag 0x8822: byte 0 is compared as a version, byte 1 as
                        // a relaunch flag, and bytes 4 onward hold a relaunch time.
                        var shuttle_Info = headerInformation2.Where(x => x.GetTagNumber() == 0x8822).FirstOrDefault()?.GetAllDataBytes();

                        // Datetime updated to reflect use case where Shuttle bought and relaunched into shuttle mode and never actvated
                        if (shuttle_Info != null && shuttle_Info.Length > 0)
                        {
                            if (shuttle_Info[0] > 1)
                            {
                                _logger.Debug("HOBOconnect does not understand this version of Shuttle_Info tag");
                                // This break leaves the bank loop, so no later bank is read, this
                                // bank is not added, and BanksWritten is set to the count so far.
                                break;
                            }

                            if (shuttle_Info[1] > 0)
                            {
                                _logger.Debug($"Logger was relaunched by a shuttle");

                                // The launch time is taken from the 4 bytes at offset 4,
                                // interpreted in the zone named by tag 0x8814 or the local zone.
                                lastLaunchTime = UtilityMethods.ConvertHWSTimeToCalendar( UtilityMethods.ConvertBytesToInt32(shuttle_Info, 4), tzName);

                                _logger.Debug($"Last Launch time built from shuttle relaunch field = {lastLaunchTime.ToShortDateString()}");
                            }
                            else
                            {
                                lastLaunchTime = headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8807).GetBytesAsDateTime();
                            }
                        }
                        else
                        {
                            lastLaunchTime = headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8807).GetBytesAsDateTime();
                        }

                        // Turns the zone name and launch time into the abbreviation shown with the
                        // file.
                        var tzId = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneAbbrivationById(tzName, lastLaunchTime);

                        // Used when the index gives no usable end of file.
                        int fileSize = 65535;

                        // reset the data
                        Array.Clear(m_byLoggerData);

                        // Tag 0x8856 entries are matched to banks by the same position as
                        // _bankIndex. A -1 index yields null, which keeps the default size.
                        var endofFiles = headerInformation.Where(x => x.GetTagNumber() == 0x8856).ElementAtOrDefault(_bankIndex)?.GetAllDataBytes();

                        // The first byte must be nonzero and even. For example, an end of 1000
                        // gives a fileSize of 1064, shown as 1.04 KB.
                        if (endofFiles != null && (endofFiles[0] & 1) == 0 && endofFiles[0] != 0)
                        {
                            var endOfFile = UtilityMethods.ConvertBytesToUInt16(endofFiles, 1);

                            if (endOfFile != 0)
                            {
                                fileSize = endOfFile + 64;
                            }
                        }

                        // Uses tag 0x880A when it has text, and otherwise tag 0x8806, the same
                        // value as DeviceSerialNumber.
                        var fileName = string.IsNullOrEmpty(headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x880A).GetBytesAsString()) ? headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8806).GetBytesAsString() : headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x880A).GetBytesAsString();

                        // FileSize is kilobytes rounded to two decimals, while EndOfFile keeps the
                        // byte count.
                        tempCollection.Add(new ShuttleDataFile
                        {
                            BankNumber = _bankIndex,
                            IsOffloaded = bankIsOffloaded,
                            DeviceSerialNumber = headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8806).GetBytesAsString(),
                            LaunchTime = lastLaunchTime,
                            TimeZoneString = tzId,
                            DeviceType = headerInformation2.FirstOrDefault(x => x.GetTagNumber() == 0x8805).GetBytesAsString(),
                            FileSize = Math.Round(fileSize / 1024.0, 2),
                            EndOfFile = fileSize,
                            FileName = fileName,
                            DownloadFileName = $"{FileUtility.GetHoboFileName($"{DeviceInfo.SerialNumber}_{fileName}_", lastLaunchTime, TimeZoneInfo.Local)}.hobo"
                        }) ;
                    }
                    catch (Exception ex)
                    {
                        // Any exception while reading this bank's tags yields a placeholder entry
                        // with an empty DeviceType, named from the BadHeader text and the current
                        // time.
                        _logger.Information($"Corrupt header detected for shuttle bank: {_bankIndex.ToString()} {ex.StackTrace}");

                        tempCollection.Add(new ShuttleDataFile
                        {
                            BankNumber = _bankIndex,
                            DeviceType = "",
                            FileName = "",
                            DownloadFileName = $"{FileUtility.GetHoboFileName(string.Format(AppResources.BadHeader, _bankIndex), DateTime.Now, TimeZoneInfo.Local)}.hobo"
                        });
                    }

                    // Rebuilt after every bank, so the list fills in while reading and is always
                    // sorted by launch time.
                    ShuttleFiles = new ObservableCollection<ShuttleDataFile>(tempCollection.OrderBy(x => x.LaunchTime));
                }

                ((IProperties)device.Properties).BanksWritten.Value = iBankCount;
            }
        }
        catch (Exception ex)
        {
            _logger.Error($"{nameof(ReadShuttleBanks)}: failed {ex.Message}");
        }
        finally
        {
            // Runs even after an exception, restarting the operations paused at the top.
            if (OnsetDevice.KeepAliveOperation != null)
            {
                await OnsetDevice.KeepAliveOperation.StartTask();
            }

            if (OnsetDevice.SensorInfoOperation != null)
            {
                await OnsetDevice.SensorInfoOperation.StartTask();
            }
        }
    }

    /// <summary>
    /// Starting one block past the address given first, reads consecutive 64-byte blocks into
    /// m_byLoggerData until a block ends past the address given second. It returns the last block's
    /// address, or -1 on a non-OK status or an exception.
    /// </summary>
    private async Task<int> ReadNextHeaderBlocks(int iDtfp, int iTargetAddress)
    {
        var device = OnsetDevice;

        int iNewDtfp = iDtfp;
        int iNewEndOfData = 0;

        try
        {
            do
            {
                // For example, from -64 the first read is at 0 and ends at 63; from 0 with a bound
                // of 70, blocks 64 and then 128 are read.
                iNewDtfp += _expectedReadResponseSize;
                iNewEndOfData = iNewDtfp + _expectedReadResponseSize - 1;
                var command = new CommandREAD(_logger, iNewDtfp);
                CommandResponse response = await device.ExecuteCommand(command, CancellationToken.None);
                if (response.CommandStatus is not STATUS_CODES.STATUS_OK)
                {
                    // Blocks already copied stay in the buffer when a later read fails.
                    return -1;
                }
                // A block address of 1024 or more overruns the buffer; the resulting exception
                // returns -1.
                Array.Copy(response.ResponseData, 0, m_byLoggerData, iNewDtfp, _expectedReadResponseSize);
            }
            while (iNewEndOfData <= iTargetAddress);

            return iNewDtfp;
        }
        catch (Exception)
        {
            return -1;
        }
    }
}
