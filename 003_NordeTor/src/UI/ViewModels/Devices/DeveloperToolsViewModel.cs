/*
 * Backs a developer screen for one connected logger. It shows the logger's advertisement fields in
 * hex and sends it low-level commands: enumerate, reset, header writes, raw header reads, memory
 * readout and firmware updates. Most handlers follow the same order: show a progress dialog, cast
 * ConnectedDevice to Device, run a command object, hide the dialog, then show the result. Readout
 * and firmware updates report back through OffloadResultMessage and FirmwareUpdateStatusMessage.
 * The handlers for these are subscribed in OnAppearing and unsubscribed in OnDisAppearing and
 * CloseConnection, and they turn each report into a dialog update using the stored dialog IDs and
 * one shared DialogStateChangedMessage.
 */
using TextAlignment = Microsoft.Maui.TextAlignment;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.ConfigViewModels;
using LorraVex;
using LorraVex.Cloud.Services;
using LorraVex.Commands;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Devices.Readout;
using LorraVex.Devices.States;
using LorraVex.Firmware;
using LorraVex.Logs;
using LorraVex.Platform;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Text;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.Devices;

public partial class DeveloperToolsViewModel : BaseViewModel
{
    /// <summary>
    /// Taken from NorsaFen.Current in the constructor rather than injected; not read anywhere in
    /// this class.
    /// </summary>
    private readonly IAccountService _accountService;
    private readonly IFirmwareManager _firmwareManager;
    private readonly IFileService _fileService;
    private readonly IPermissionService _permissionService;
    private readonly IPlatformService _platformService;
    private readonly IPlatformInfo _platformInfo;
    private readonly IApplicationIdleObserverService _applicationIdleObserverService;
    private readonly ILogger _logger;
    /// <summary>
    /// One instance is reused for every progress publish, for both readout and firmware. Each
    /// branch overwrites only some fields, so any field it skips keeps its last value; for example,
    /// the PREPARING update carries whatever Percentage the previous publish set.
    /// </summary>
    private readonly DialogStateChangedMessage _readoutDialogStateChangedMessage = new();

    /// <summary>
    /// Holds the ID returned by ShowDeterminate in ReadoutCommandHandler. Every readout progress
    /// message and the cancel callback copy it so the dialog layer updates that one dialog.
    /// </summary>
    private Guid _readoutUpdateProcessDialogueID;
    /// <summary>
    /// Set from ShowInderminate by SelectedFirmwareCommandHandler and RecoverLoggerTapped.
    /// DisplayFirmwareUpdateStatusMessages stamps it on firmware progress messages.
    /// </summary>
    private Guid _firmwareUpdateProcessDialogueID;
    /// <summary>
    /// Zero means "not entered"; ReadoutCommandHandler refuses to start while it is zero.
    /// </summary>
    private int _deviceSize;
    private string _advPacket;
    private string _packetRev;
    private string _serialNumber;
    private string _modelNumber;
    private string _flags;
    private string _alarms;
    private string _status;
    private string _sensorData;
    private bool _isBusy;
    /// <summary>
    /// Reset to 4096 by the constructor and by every OnAppearing.
    /// </summary>
    private int _startOfData;
    private bool _hasStoragePermission;
    private IDevice _connectedDevice;
    private ObservableCollection<PhysicalSensorViewCellViewModel> _physicalSensorStatusList;

    /// <summary>
    /// Entered by the user and copied into the device's "DeviceSize" property just before a readout
    /// starts.
    /// </summary>
    public int DeviceSize
    {
        get => _deviceSize;
        set => SetProperty(ref _deviceSize, value);
    }

    public string AdvPacket
    {
        get => _advPacket;
        set => SetProperty(ref _advPacket, value);
    }

    public string PacketRev
    {
        get => _packetRev;
        set => SetProperty(ref _packetRev, value);
    }

    public string SerialNumber
    {
        get => _serialNumber;
        set => SetProperty(ref _serialNumber, value);
    }

    public string ModelNumber
    {
        get => _modelNumber;
        set => SetProperty(ref _modelNumber, value);
    }

    public string Flags
    {
        get => _flags;
        set => SetProperty(ref _flags, value);
    }

    public string Alarms
    {
        get => _alarms;
        set => SetProperty(ref _alarms, value);
    }

    public string Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    public string SensorData
    {
        get => _sensorData;
        set => SetProperty(ref _sensorData, value);
    }
    
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// Copied into the device's "StartOfData" property before readout; a zero value blocks the
    /// readout the same way a zero DeviceSize does.
    /// </summary>
    public int StartOfData
    {
        get => _startOfData;
        set => SetProperty(ref _startOfData, value);
    }

    /// <summary>
    /// Set by GrantStoragePermission from the current status or from a fresh request. The flow
    /// after that runs whatever the value.
    /// </summary>
    public bool HasStoragePermission
    {
        get => _hasStoragePermission;
        set => SetProperty(ref _hasStoragePermission, value);
    }

    /// <summary>
    /// Storing a device also copies its advertisement fields into the hex string properties shown
    /// on screen.
    /// </summary>
    public IDevice ConnectedDevice
    {
        get { return _connectedDevice; }

        set
        {
            if (value != null)
            {
                try
                {
                    // For an IDevice that is not a Device, the cast yields null and the next line
                    // throws. The catch then leaves the hex fields as they were.
                    var device = value as Device;
                    AdvPacket = device.Advertisement.AdvertisementPacketInHex;
                    PacketRev = device.Advertisement.PacketRevisionInHex;
                    SerialNumber = device.Advertisement.SerialNumberInHex;
                    ModelNumber = device.Advertisement.ModelNumberInHex;
                    Flags = device.Advertisement.FlagsInHex;
                    Alarms = device.Advertisement.AlarmsInHex;
                    Status = device.Advertisement.StatusInHex;
                    SensorData = device.Advertisement.SensorDataInHex;
                }
                catch (Exception ex)
                {
                    // The failure is only written to the console; the device below is still
                    // stored.
                    Console.WriteLine(ex.Message);
                }
            }

            // The hex fields are updated first, so listeners told about ConnectedDevice already
            // see matching advertisement values. A null value skips the block above, leaving the
            // old hex fields in place.
            SetProperty(ref _connectedDevice, value);
        }
    }

    public ObservableCollection<PhysicalSensorViewCellViewModel> PhysicalSensorStatusList
    {
        get => _physicalSensorStatusList;
        set => SetProperty(ref _physicalSensorStatusList, value);
    }

    /// <summary>
    /// Each command is assigned once in the constructor and bound by the page.
    /// </summary>
    public ICommand CorruptHeaderCommand { get; set; }
    public ICommand ForceFWUpdateCommand { get; set; }
    public ICommand ManufacturerHeaderCommand { get; set; }
    public ICommand DumpRawHeaderCommand { get; set; }
    public ICommand RecoverLoggerCommand { get; set; }
    public ICommand WriteBytesCommand { get; set; }
    public ICommand SelectedFirmwareCommand { get; set; }
    public ICommand ReadoutNavigationCommand { get; set; }
    public ICommand ReadoutCommand { get; set; }
    public ICommand NavigateToCommandUtilityCommand { get; set; }
    public ICommand OpenDataFileCommand { get; set; }
    public ICommand EnumerateDeviceCommand { get; set; }
    public ICommand ResetAttachedDeviceCommand { get; set; }
    public ICommand ResetCommand { get; set; }
    public ICommand ResetPasswordProtectConfigCommand { get; set; }

    /// <summary>
    /// Filled with four firmware choices by GenerateFWTypesOptions. Each item's Value is a
    /// FirmwareType name that SelectedFirmwareCommandHandler parses back into the enum.
    /// </summary>
    public ObservableCollection<IOptionItem> AvailableFirmware { get; private set; }
    /// <summary>
    /// Set by RecoverLoggerTapped and cleared by the OK callbacks of terminal firmware status
    /// dialogs. While set, readout progress updates leave out the tap-to-cancel text.
    /// </summary>
    public bool IsFirmwareUpdating { get; private set; }

    /// <summary>
    /// Four services are injected; the account service, firmware manager, platform info and logger
    /// are resolved through NorsaFen.Current.
    /// </summary>
    public DeveloperToolsViewModel(IPermissionService permissionService, IFileService fileService, IPlatformService platformService, IApplicationIdleObserverService applicationIdleObserverService)
    {
        _permissionService = permissionService;
        _fileService = fileService;
        _accountService = NorsaFen.Current.CloudManager.HOBOlink;
        _firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>();
        _platformService = platformService;
        _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
        _applicationIdleObserverService = applicationIdleObserverService;
        _logger = NorsaFen.Current.Logger;
        // Begins a chain: SelectFWTypeCommandHandler asks for storage permission, then executes
        // OpenDataFileCommand. That opens the firmware type popup, whose choice comes back through
        // SelectedFirmwareCommand.
        ForceFWUpdateCommand = new AsyncCommand(SelectFWTypeCommandHandler);
        CorruptHeaderCommand = new AsyncCommand(CorruptHeaderTapped);
        // RecordEvent runs after ManufacturerHeaderTapped returns, including its early returns on
        // failure, because that method catches its own exceptions.
        ManufacturerHeaderCommand = new AsyncCommand(async () =>
        {
            await ManufacturerHeaderTapped();
            RecordEvent("Manufacturing_Header");
        });
        DumpRawHeaderCommand = new AsyncCommand(DumpRawHeaderTapped);
        // A plain Command is used because RecoverLoggerTapped is async void, not a Task-returning
        // method.
        RecoverLoggerCommand = new Command(RecoverLoggerTapped);
        NavigateToCommandUtilityCommand = new AsyncCommand(ShowRawCommandUtilityPage);
        SelectedFirmwareCommand = new AsyncCommand<IOptionItem>(SelectedFirmwareCommandHandler);
        // The popup gets this view model as its navigation parameter.
        ReadoutNavigationCommand = new AsyncCommand(async () =>
        {
            await NavigationService.NavigateToAsync("DeveloperReadoutOptionsPopup", DisplayType.Popup, this);
        });
        ReadoutCommand = new AsyncCommand(ReadoutCommandHandler);
        // Also reached indirectly from GrantStoragePermission, not only from the page.
        OpenDataFileCommand = new AsyncCommand(OpenDataFileHandler);
        EnumerateDeviceCommand = new AsyncCommand(EnumerateDeviceHandler);
        ResetAttachedDeviceCommand = new AsyncCommand(ResetAttachedDeviceHandler);
        ResetCommand = new AsyncCommand(ResetHandler);
        ResetPasswordProtectConfigCommand = new AsyncCommand(ResetPasswordProtectConfigHandler); 

        // The same defaults are restored in OnAppearing.
        StartOfData = 4096;
        DeviceSize = 0;
        AvailableFirmware = new ObservableCollection<IOptionItem>();
        // The options are added on a background task, so AvailableFirmware may still be empty
        // right after the constructor returns.
        GenerateFWTypesOptions();
    }

    /// <summary>
    /// Works on GalraLio.Session.ConnectedDevice.Device, not the ConnectedDevice property. If the
    /// config lock is on, it clears the lock and the password and pushes the change with
    /// ConfigureDevice. Otherwise it reports that no config password was found.
    /// </summary>
    private async Task ResetPasswordProtectConfigHandler()
    {
        try
        {
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageResettingPassword, string.Empty, null, TextAlignment.Center);
            var device = GalraLio.Session.ConnectedDevice.Device;
            var deviceService = Bootstrapper.Container.GetInstance<IDeviceService>();
            // A null IsConfigLockEnabled property counts as "not enabled" and leads to the error
            // branch.
            if (device.Properties.IsConfigLockEnabled != null && device.Properties.IsConfigLockEnabled.Value)
            {
                device.Properties.IsConfigLockEnabled.Value = false;
                // The password is cleared together with the lock flag so the configuration that is
                // sent carries neither.
                device.Properties.ConfigPassword.Value = string.Empty;
                deviceService.ConfigureDevice(device);
            }
            else
            {
                await DialogService.Hide();
                // Before the error is shown, two flags are set on whatever DeviceDetailsViewModel
                // instance the container returns.
                var deviceDetailViewModel = Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>();
                deviceDetailViewModel.IsGoBackOnDefaultConfigure = true;
                deviceDetailViewModel.IsResetPasswordProtectConfigTapped = false;
                await DialogService.ShowMessage(AppResources.TitleError,
                     AppResources.ConfigPasswordNotFoundMessage, string.Empty,
                     AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one thrown by ConfigureDevice, is logged, the progress
            // dialog is hidden and the exception text is shown.
            ApplicationLogger._LogError(this, "Error occured while Resetting Password Protect Config: " + ex.Message);
            await DialogService.Hide();
            await DialogService.ShowMessage(AppResources.TitleError, ex.Message, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
        }
    }

    /// <summary>
    /// Sends one enumerate command. A null response and a non-OK status are both reported as the
    /// same failure. The progress dialog is hidden before the result message in either case.
    /// </summary>
    private async Task EnumerateDeviceHandler()
    {
        await DialogService.ShowInderminate(string.Empty, AppResources.MessageEnumeratingDevice, string.Empty, null, TextAlignment.Center);

        var command = new CommandENUMERATEDEVICE(_logger, 0x00);
        var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
        // The null check runs first, so CommandStatus is read only on a real response.
        if (res == null || res.CommandStatus != STATUS_CODES.STATUS_OK)
        {
            await DialogService.Hide();
            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorEnumeratingDeviceFailed, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            return;
        }

        await DialogService.Hide();
        await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageActionSuccess, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
    }

    /// <summary>
    /// The reset is sent only from the Yes branch of the confirmation callback; No just hides the
    /// dialog.
    /// </summary>
    private async Task ResetAttachedDeviceHandler()
    {
        await DialogService.ShowMessage(AppResources.TitleWarning, AppResources.MessageActionConfirmation, string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, async (result) =>
        {
            if (result)
            {
                await DialogService.ShowInderminate(string.Empty, AppResources.MessageResettingAttachedDevice, string.Empty, null, TextAlignment.Center);

                var command = new CommandRESETATTACHEDDEVICE(_logger, 0x00);
                var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
                // A null response is treated like a failed status, as in EnumerateDeviceHandler.
                if (res == null || res.CommandStatus != STATUS_CODES.STATUS_OK)
                {
                    await DialogService.Hide();
                    await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorResettingAttachedDeviceFailed, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    return;
                }

                await DialogService.Hide();
                await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageActionSuccess, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            }
            else
                await DialogService.Hide();
        }, Microsoft.Maui.TextAlignment.Center);
    }

    /// <summary>
    /// Confirms, then sends CommandRESET. The response is not inspected, so success is shown
    /// whenever ExecuteCommand finishes without throwing.
    /// </summary>
    private async Task ResetHandler()
    {
        await DialogService.ShowMessage(AppResources.TitleWarning, AppResources.MessageActionConfirmation, string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNameNo, async (result) =>
        {
            if (result)
            {
                await DialogService.ShowInderminate(string.Empty, AppResources.MessageResettingLogger, string.Empty, null, TextAlignment.Center);

                var command = new CommandRESET(_logger);
                await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);

                await DialogService.Hide();
                await DialogService.ShowMessage(AppResources.TitleSuccess, AppResources.MessageActionSuccess, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            }
            else
                await DialogService.Hide();
        }, Microsoft.Maui.TextAlignment.Center);
    }

    /// <summary>
    /// The "Data_Plot" event is recorded after the popup navigation returns.
    /// </summary>
    private async Task OpenDataFileHandler()
    {
        await OpenFWOptionSelectCommand();
        RecordEvent("Data_Plot");
    }

    /// <summary>
    /// Opens the option popup over AvailableFirmware. On save, the popup hides itself
    /// (HidePopupOnSave) and invokes SelectedFirmwareCommand with the chosen IOptionItem.
    /// </summary>
    public async Task OpenFWOptionSelectCommand()
    {
        var optionPopData = new OptionPopupInfo()
        {
            Options = AvailableFirmware,
            PopupTitle = "Select Firmware",
            CallBackCommand = SelectedFirmwareCommand,
            HidePopupOnSave = true,
            HeightRequest = -1,
            IsSaveButtonVisible = true,
            DelayInRenderingTheOptionsInMs = 500,
            UseCollectionView = false
        };

        await NavigationService.NavigateToAsync<OptionSelectionPopupViewModel>(optionPopData, DisplayType.Popup);
    }

    /// <summary>
    /// Asks for storage permission only when it is not already granted. It then opens the firmware
    /// popup through OpenDataFileCommand, whether or not permission was granted.
    /// </summary>
    private async Task GrantStoragePermission()
    {
        var permissionStatus = await _permissionService.CurrentPermissionStatus(AppPermission.Storage);
        HasStoragePermission = permissionStatus == AppPermissionStatus.Granted;
        if (!HasStoragePermission)
            HasStoragePermission = await _permissionService.RequestPermissionAsync(AppPermission.Storage);
        OpenDataFileCommand.Execute(null);
    }

    /// <summary>
    /// Turns the chosen option back into a FirmwareType, for example "RadioV1" into
    /// FirmwareType.RadioV1. It then lets the user pick a file and hands the bytes to the firmware
    /// manager. An unknown name makes Enum.Parse throw, which is caught and only logged.
    /// </summary>
    private async Task SelectedFirmwareCommandHandler(IOptionItem selectedFirmware)
    {
        try
        {
            FirmwareType selectedFirmwareType = (FirmwareType)Enum.Parse(typeof(FirmwareType), selectedFirmware.Value.ToString());
            // A cancelled picker returns null and leaves the method here. The finally block still
            // calls Start even though Stop was never called.
            var fileData = await PickFirmwareFile();
            if (fileData == null)
                return;

            // The idle observer is stopped for the length of the update; finally restarts it on
            // success, failure or exception.
            _applicationIdleObserverService.Stop();
            // The dialog ID is stored before the update starts so progress messages from
            // DisplayFirmwareUpdateStatusMessages reach this dialog.
            _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate(string.Empty, AppResources.MessageStartingFirmwareUpdate, string.Empty, null, TextAlignment.Center);
            await _firmwareManager.UpdateFirmWare(ConnectedDevice, fileData, selectedFirmwareType, CancellationToken.None);
            await NavigationService.HideDialog();
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, ex.Message);
        }
        finally
        {
            _applicationIdleObserverService.Start();
        }
    }

    /// <summary>
    /// Adds PIC, Radio V1, Radio V2 and Radio Secure in that order. OptionKey and Value are always
    /// the enum name; only the display text differs, and PIC shows its enum name.
    /// </summary>
    private void GenerateFWTypesOptions()
    {
        // Runs through Task.Run, so the adds happen off the caller's thread and after the
        // constructor has returned.
        Task.Run(new Action(() =>
        {
            AvailableFirmware.Add(new OptionItem()
            {
                IsCheckVisible = false,
                Option = FirmwareType.PIC.ToString(),
                OptionKey = FirmwareType.PIC.ToString(),
                Value = FirmwareType.PIC.ToString()
            });
            AvailableFirmware.Add(new OptionItem()
            {
                IsCheckVisible = false,
                Option = "Radio V1",
                OptionKey = FirmwareType.RadioV1.ToString(),
                Value = FirmwareType.RadioV1.ToString()
            });
            AvailableFirmware.Add(new OptionItem()
            {
                IsCheckVisible = false,
                Option = "Radio V2",
                OptionKey = FirmwareType.RadioV2.ToString(),
                Value = FirmwareType.RadioV2.ToString()
            });
            AvailableFirmware.Add(new OptionItem()
            {
                IsCheckVisible = false,
                Option = "Radio Secure",
                OptionKey = FirmwareType.RadioSecure.ToString(),
                Value = FirmwareType.RadioSecure.ToString()
            });
        }
            ));
    }

    private async Task SelectFWTypeCommandHandler()
    {
        await GrantStoragePermission();
    }

    /// <summary>
    /// Returns null when the user closes the picker without choosing a file. Otherwise the whole
    /// file is read into memory through IFileService.
    /// </summary>
    private async Task<byte[]> PickFirmwareFile()
    {
        var pickFileResult = await FilePicker.PickAsync(new PickOptions
        {
            PickerTitle = "Please select a firmware file",
        });

        if (pickFileResult == null)
            return null;

        return await _fileService.ReadFileAsync(pickFileResult.FullPath);
    }

    /// <summary>
    /// Each appearance subscribes both message handlers, paired with the unsubscribes in
    /// OnDisAppearing. It also resets the readout inputs, so DeviceSize must be entered again on
    /// every visit.
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        NorsaFen.Current.Subscribe<FirmwareUpdateStatusMessage>(FirmwareUpdateStatus_Handler);
        NorsaFen.Current.Subscribe<OffloadResultMessage>(OffloadResultChanged_Handler);
        StartOfData = 4096;
        DeviceSize = 0;
    }

    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        NorsaFen.Current.Unsubscribe<FirmwareUpdateStatusMessage>(FirmwareUpdateStatus_Handler);
        NorsaFen.Current.Unsubscribe<OffloadResultMessage>(OffloadResultChanged_Handler);
    }

    /// <summary>
    /// Checks the inputs, writes them into the device as Configurable properties and opens a
    /// cancellable progress dialog. It then starts the offload. Results do not come from the return
    /// value; they arrive later through OffloadResultChanged_Handler.
    /// </summary>
    private async Task ReadoutCommandHandler()
    {
        // Only zero is rejected. A DeviceSize left at its default of 0 shows the toast and sends
        // nothing to the device.
        if (DeviceSize == 0 || StartOfData == 0)
        {
            await DialogService.ShowToast("Device size and Startof data are required for reading out the logger", ToastType.Error, NordeTor.UI.Services.DialogService.ToastDuration.Medium, "", NordeTor.UI.Services.DialogService.IconType.FontAwesome, NordeTor.UI.Services.DialogService.ToastPosition.Bottom);
            return;
        }

        var device = ConnectedDevice as Device;
        // The values are written through the Device indexer before offload so OffloadDeviceMemory
        // can use them.
        device["DeviceSize"] = DevicePropertyBuilder.Build("DeviceSize", DeviceSize, LorraVex.Devices.Properties.PropertyType.Configurable);
        device["StartOfData"] = DevicePropertyBuilder.Build("StartOfData", StartOfData, LorraVex.Devices.Properties.PropertyType.Configurable);

        var readoutCancellationTokenSource = new CancellationTokenSource();
        // The callback runs when the user taps the dialog. It reads
        // _readoutUpdateProcessDialogueID at tap time, which by then holds the ID assigned just
        // after this call.
        var processDialogueGuid = await DialogService.ShowDeterminate(string.Empty, AppResources.MessagePreparingForReadout, AppResources.MessageTapToCancel, () =>
        {
            _readoutDialogStateChangedMessage.Message = AppResources.MessageCancellingReadout;
            _readoutDialogStateChangedMessage.Description = string.Empty;
            _readoutDialogStateChangedMessage.IsInderminate = true;
            _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;
            // The "cancelling" text is published before the token is cancelled, so the dialog
            // changes text while the offload winds down.
            GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);

            readoutCancellationTokenSource.Cancel();
        }, Microsoft.Maui.TextAlignment.Center);

        // Device.OffloadDeviceMemory is responsible for publishing OffloadResultMessage
        // To control dialogues IDs, update readout process update message hadler
        _readoutUpdateProcessDialogueID = processDialogueGuid;
        // Awaiting keeps the CancellationTokenSource in scope for the whole offload; the callback
        // above cancels through it.
        await device.OffloadDeviceMemory(readoutCancellationTokenSource.Token);
    }

    private async Task ShowRawCommandUtilityPage()
    {
        await NavigationService.NavigateToAsync<CommandUtilityPageViewModel>(ConnectedDevice);
    }

    /// <summary>
    /// Overwrites the start of device memory with the ASCII text "Corrupted Header", after
    /// re-launching flash loggers through StopAndLaunchLogger. On flash memory it then stops the
    /// logger again. Every failure hides dialogs and popups and shows an error.
    /// </summary>
    private async Task CorruptHeaderTapped()
    {
        await DialogService.ShowInderminate(string.Empty, AppResources.MessageUploadingCorruptHeader, string.Empty, null, TextAlignment.Center);
        // On failure StopAndLaunchLogger has already shown its own error message.
        if (!await StopAndLaunchLogger())
            return;

        byte[] corruptHeader = Encoding.ASCII.GetBytes(@"Corrupted Header");
        // Writes go out in 4-byte chunks: the 16-byte text is sent to addresses 0, 4, 8 and 12.
        // With a text length that is not a multiple of 4, such as 18, the last chunk at address 16
        // copies 18 % 4 = 2 bytes and leaves the other two bytes zero.
        for (short addr = 0; addr < corruptHeader.Length; addr += (sizeof(int)))
        {
            // A fresh zeroed buffer per chunk keeps leftover bytes from the previous chunk out of
            // a short last write.
            byte[] fourBytes = new byte[sizeof(int)];
            if ((addr + sizeof(int)) <= corruptHeader.Length)
            {
                Array.ConstrainedCopy(corruptHeader, addr, fourBytes, 0, sizeof(int));
            }
            else
            {
                // write out short chunk;
                Array.ConstrainedCopy(corruptHeader, addr, fourBytes, 0, ((corruptHeader.Length) % sizeof(int)));
            }

            // Each write is awaited before the next one, so addresses are written in ascending
            // order and the loop stops at the first non-OK status.
            var command = new CommandWRITE(null, addr, fourBytes);
            var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
            if (res.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                await NavigationService.HideDialog();
                await NavigationService.PopAllPopup();
                // On MacCatalyst the dialog is also closed through DialogService, not only through
                // NavigationService.
                if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                {
                    await DialogService.Hide();
                }
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                return;
            }
        }

        // Uses the session's device for the check and the command, unlike the writes above, which
        // use ConnectedDevice.
        var device = GalraLio.Session.ConnectedDevice.Device;
        if (device != null && device.Properties.IsFlashMemory.Value)
        {
            var comandSTOPLGR = new CommandSTOPLGR(null);
            var result = await (device as Device).ExecuteCommand(comandSTOPLGR, CancellationToken.None);
            if (result.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                await NavigationService.HideDialog();
                await NavigationService.PopAllPopup();
                if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                {
                    await DialogService.Hide();
                }
                await DialogService.ShowMessage(AppResources.TitleErrorCorruptingHeader, string.Empty, string.Empty, AppResources.ButtonOK, null, TextAlignment.Center);
                return;
            }
        }


        await NavigationService.HideDialog();
        await NavigationService.PopAllPopup();
        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
        {
            await DialogService.Hide();
        }
        await DialogService.ShowMessage(AppResources.TitleHeaderCorrupted, AppResources.MessageUploadedCorruptHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
    }
    /// <summary>
    /// Only for flash-memory loggers: sends STOPLGR, then LAUNCH with fixed arguments, so the
    /// header is generated again. Any other device, or a null session device, returns true without
    /// sending anything. A non-OK status on either command shows an error and returns false.
    /// </summary>
    private async Task<bool> StopAndLaunchLogger()
    {
        var device = GalraLio.Session.ConnectedDevice.Device;
        //Workaround: Stop and Launch to re generate the header contents as expected during offload
        if (device != null && device.Properties.IsFlashMemory.Value)
        {
            var comandSTOPLGR = new CommandSTOPLGR(null);
            var result = await (ConnectedDevice as Device).ExecuteCommand(comandSTOPLGR, CancellationToken.None);
            if (result.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                await DialogService.ShowMessage(AppResources.TitleErrorClearingHeader, string.Empty, string.Empty, AppResources.ButtonOK, null, TextAlignment.Center);
                return false;
            }
            // The first argument, 4096, matches the default StartOfData used by this view model.
            var command = new CommandLAUNCH(null, 4096, 3600, 3600);
            var response = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
            if (response.CommandStatus != STATUS_CODES.STATUS_OK)
            {
                await DialogService.ShowMessage(AppResources.TitleErrorClearingHeader, string.Empty, string.Empty, AppResources.ButtonOK, null, TextAlignment.Center);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// After StopAndLaunchLogger succeeds, loggers reported as non-flash get 0xFF written over the
    /// first 512 bytes. All other cases get a STOPLGR command instead. Any exception is logged and
    /// shown as a header error.
    /// </summary>
    private async Task ManufacturerHeaderTapped()
    {
        try
        {
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageUploadingManifactureHeader, string.Empty, null, TextAlignment.Center);

            if (await StopAndLaunchLogger())
            {
                var device = GalraLio.Session.ConnectedDevice.Device;
                // Only an explicit false takes the write path. A null device or a null
                // IsFlashMemory falls into the STOPLGR branch below.
                if (device != null && device.Properties.IsFlashMemory != null && device.Properties.IsFlashMemory.Value==false)
                {
                    byte[] fourBytes = new byte[4] { 0xFF, 0xFF, 0xFF, 0xFF };
                    // 512 bytes in 4-byte steps makes 128 writes, at addresses 0, 4, … 508, all
                    // with the same 0xFF buffer.
                    for (short addr = 0; addr < 512; addr += (sizeof(int)))
                    {
                        var command = new CommandWRITE(null, addr, fourBytes);
                        var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
                        if (res.CommandStatus != STATUS_CODES.STATUS_OK)
                        {
                            await NavigationService.HideDialog();
                            await NavigationService.PopAllPopup();
                            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                            {
                                await DialogService.Hide();
                            }
                            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return;
                        }
                    }
                }
                else
                {
                    // Flash loggers were just re-launched by StopAndLaunchLogger; this stops them
                    // again.
                    var command = new CommandSTOPLGR(null);
                    var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);
                    if (res.CommandStatus != STATUS_CODES.STATUS_OK)
                    {
                        await NavigationService.HideDialog();
                        await NavigationService.PopAllPopup();
                        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                        {
                            await DialogService.Hide();
                        }
                        await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                        return;
                    }
                }
            }
            else
            {
                // Reached when StopAndLaunchLogger failed and has already shown its error.
                return;
            }

            await NavigationService.HideDialog();
            await NavigationService.PopAllPopup();
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                await DialogService.Hide();
            }
            await DialogService.ShowMessage(AppResources.TitleHeaderReset, AppResources.MessageManufacturerHeaderLoaded, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, "Error occure while writing manufacturer header: " + ex.Message);
            await NavigationService.HideDialog();
            await NavigationService.PopAllPopup();
            await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorCorruptingHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
        }
    }

    /// <summary>
    /// Reads the first 4096 bytes of device memory as four 1024-byte DATAREAD chunks, at offsets 0,
    /// 1024, 2048 and 3072. It then offers the buffer for saving as ForcedHeaderReadout.hobo. Any
    /// bad chunk aborts before anything is saved.
    /// </summary>
    private async Task DumpRawHeaderTapped()
    {
        await DialogService.ShowInderminate(string.Empty, AppResources.MessageDumpingRawHeader, string.Empty, null, TextAlignment.Center);

        var dumpHeader = new byte[4096];
        short numByte = 1024;
        int i = 0;
        for (i = 0; i < 4096; i += numByte)
        {
            var command = new CommandDATAREAD(null, i, numByte);
            // Each read is awaited before the next one is sent.
            var res = await (ConnectedDevice as Device).ExecuteCommand(command, CancellationToken.None);

            // A response that reports fewer than 1024 bytes counts as a failure, so the copy below
            // only runs when the response claims a full chunk.
            if (res.CommandStatus != STATUS_CODES.STATUS_OK || res.ResponseLength < numByte)
            {
                //Error
                await NavigationService.HideDialog();
                await NavigationService.PopAllPopup();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorErrorReadingHeader, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                return;
            }

            // Each chunk lands in the buffer at the same offset it was read from.
            Array.ConstrainedCopy(res.ResponseData, 0, dumpHeader, i, numByte);
        }

        // Dialogs are closed only after the save picker call returns.
        await _fileService.PickSaveFile(dumpHeader, "ForcedHeaderReadout.hobo");
        await NavigationService.HideDialog();
        await NavigationService.PopAllPopup();
    }

    /// <summary>
    /// Reloads the firmware of the connected logger for its own model number. IsFirmwareUpdating
    /// is set first and the idle observer stopped, so the update is not cut short; the firmware
    /// status handler resets both when the update ends.
    /// </summary>
    private async void RecoverLoggerTapped()
    {
        IsFirmwareUpdating = true;
        _applicationIdleObserverService.Stop();
        // The dialog ID is kept so firmware progress messages update this dialog.
        _firmwareUpdateProcessDialogueID = await DialogService.ShowInderminate(AppResources.TitleFirmwareUpdate, AppResources.MessageUpdatingFirmwareMayTakeFewMinutes);
        // The target is the device's own model number, so no file or firmware type is picked here.
        await ConnectedDevice.UpdateFirmware(ConnectedDevice.Properties.ModelNumber.Value, CancellationToken.None);
        await NavigationService.HideDialog();
    }

    /// <summary>
    /// The messenger calls this synchronously; the async display work is handed to
    /// SafeFireAndForget so the handler returns at once.
    /// </summary>
    protected void FirmwareUpdateStatus_Handler(FirmwareUpdateStatusMessage obj)
    {
        CommandUtility.SafeFireAndForget(DisplayFirmwareUpdateStatusMessages(obj), null, true);
    }

    /// <summary>
    /// Terminal statuses hide the dialog and show a message whose OK callback clears
    /// IsFirmwareUpdating. Disconnected, cancelled, generic failure, up-to-date and
    /// download-complete also call CloseConnection. Internet missing, image not found, server
    /// unavailable and completed instead restart the idle observer right after ShowMessage. Any
    /// other OK status is a progress update.
    /// </summary>
    private async Task DisplayFirmwareUpdateStatusMessages(FirmwareUpdateStatusMessage obj)
    {
        if (obj.Status != STATUS_CODES.STATUS_OK)
        {
            // A disconnect is recognised from either the sub-status or the firmware update status.
            if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_DISCONNECTED || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DEVICE_DISCONNETED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorDeviceDisconnectedWhileFirmwareUpdate, string.Empty, AppResources.ButtonNameOk, async () => { IsFirmwareUpdating = false; await CloseConnection(); }, Microsoft.Maui.TextAlignment.Center);
            }
            else if (obj.SubStatus == STATUS_CODES.STATUS_CANCELLED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareUpdateCancelled, string.Empty, AppResources.ButtonNameOk, async () => { IsFirmwareUpdating = false; await CloseConnection(); }, Microsoft.Maui.TextAlignment.Center);
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INTERNET_NOT_AVAILABLE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.MessageNoInternetTitle, AppResources.ErrorInternetNotAvailable, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; }, Microsoft.Maui.TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FIRMWARE_IMAGE_NOT_FOUND)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareNotFound, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; }, Microsoft.Maui.TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.SERVER_UNAVAILABLE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorWebServicesDown, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; }, Microsoft.Maui.TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorFirmwareUpdateFailed, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; CloseConnection(); }, Microsoft.Maui.TextAlignment.Center);
            }
        }
        else if (obj.Status == STATUS_CODES.STATUS_OK)
        {
            if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FIRMWARE_UP_TO_DATE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, AppResources.MessageFirmwareUptoDate, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; CloseConnection(); }, Microsoft.Maui.TextAlignment.Center);
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.COMPLETED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleFirmwareUptoDate, AppResources.MessageFirmwwareUpdatedSuccessfully, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; }, Microsoft.Maui.TextAlignment.Center);
                _applicationIdleObserverService.Start();
            }
            else if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOAD_COMPLETE)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleFirmwareTransferSuccess, AppResources.MessageFirmwareTransferSuccess, string.Empty, AppResources.ButtonNameOk, () => { IsFirmwareUpdating = false; CloseConnection(); }, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                // These phases have no useful percentage and show an indeterminate bar.
                // UPDATING_PIC, UPDATING_RADIO and any other status show Percentage as a
                // determinate bar.
                if (obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.STARTED
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE
                    || obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.FIRMWARE_STATUS_RADIO_FINIALISING)
                {
                    _readoutDialogStateChangedMessage.IsInderminate = true;
                }
                else
                {
                    _readoutDialogStateChangedMessage.IsInderminate = false;
                }

                _readoutDialogStateChangedMessage.Percentage = obj.Percentage;
                // Firmware progress goes to the firmware dialog, even though the message object is
                // named for readout.
                _readoutDialogStateChangedMessage.ID = _firmwareUpdateProcessDialogueID;
                _readoutDialogStateChangedMessage.Description = string.Empty;

                switch (obj.FirmwareUpdateStatus)
                {
                    case FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC:
                    case FIRMWARE_UPDATE_STATUS.DOWNLOADING_RADIO:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageDownloadingFirmware,
                            obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.DOWNLOADING_PIC ? "pic" : "radio");
                        break;
                    case FIRMWARE_UPDATE_STATUS.STARTED:
                    case FIRMWARE_UPDATE_STATUS.INITIATING_PIC_UPDATE:
                        // As the ternary is written, STARTED gives "pic" and INITIATING_PIC_UPDATE
                        // gives "radio".
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageInitiatingFirmwareUpdate,
                            obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.STARTED ? "pic" : "radio");
                        break;
                    case FIRMWARE_UPDATE_STATUS.INITIATING_RADIO_UPDATE:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageInitiatingFirmwareUpdate, "radio");
                        break;
                    case FIRMWARE_UPDATE_STATUS.FIRMWARE_STATUS_RADIO_FINIALISING:
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageFinalisingFirmwareUpdate;
                        break;
                    case FIRMWARE_UPDATE_STATUS.UPDATING_PIC:
                    case FIRMWARE_UPDATE_STATUS.UPDATING_RADIO:
                        _readoutDialogStateChangedMessage.Message = string.Format(AppResources.MessageUpdatingFirmware,
                            obj.FirmwareUpdateStatus == FIRMWARE_UPDATE_STATUS.UPDATING_PIC ? "pic" : "radio");
                        break;
                    default:
                        // Statuses not listed above get the update text with no "pic" or "radio"
                        // filled in.
                        _readoutDialogStateChangedMessage.Message = AppResources.MessageUpdatingFirmware;
                        break;
                }

                // This is the only publish in this method; terminal statuses replace the dialog
                // instead of updating it.
                GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
            }
        }
    }

    /// <summary>
    /// Runs the work on Task.Run so the messenger is not blocked. Branch order matters: a
    /// disconnect is checked first whatever ReadoutStatus says. A cancellation is noticed only
    /// after the PREPARING and FINISHING checks, so a cancelled message in one of those phases is
    /// shown as progress.
    /// </summary>
    private void OffloadResultChanged_Handler(OffloadResultMessage obj)
    {
        Task.Run(async () =>
        {
            if (obj.SubStatus == STATUS_CODES.STATUS_DEVICE_DISCONNECTED)
            {
                // Completed by the OK callback; nothing below waits on it.
                var okayPressed = new TaskCompletionSource<bool>();
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleReadoutFailed, AppResources.ErrorDeviceConnectionLost, string.Empty, AppResources.ButtonOK, () =>
                {
                    okayPressed.TrySetResult(true);
                }, Microsoft.Maui.TextAlignment.Center);

                // Navigation back happens once ShowMessage returns, leaving the screen whose
                // device was lost.
                await NavigationService.NavigateBack();
            }
            else if (obj.ReadoutStatus == READOUT_STATUS.COMPLETED && obj.Status == STATUS_CODES.STATUS_OK)
            {
                try
                {
                    var device = ConnectedDevice as Device;
                    // Combines header and data into the bytes that are saved below.
                    byte[] rawData = device.DeviceMemory.GetHeaderAndDeviceData();
                    // A header with no data is reported as a warning and nothing is saved.
                    if (device.DeviceMemory.IsHeaderAvailable && !device.DeviceMemory.IsDataAvailable)
                    {
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.WarningNoDataAvailable, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    }
                    else if (rawData != null)
                    {
                        // Corrupted header
                        if (device.Properties.HeaderState.Value == HeaderState.ErrorCheckingStartMarker || device.Properties.HeaderState.Value == HeaderState.LoggerRestarted)
                        {
                            // Corrupt-header files get a CORRUPT_ prefix and a name built only
                            // from the device and the current time.
                            var fileName = "CORRUPT_" + FileUtility.GetHoboFileName(device, DateTime.Now) + ".hobo";
                            await _fileService.PickSaveFile(rawData, fileName);
                            await NavigationService.HideDialog();
                            await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutCompleted, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                            return;
                        }

                        // The data time zone is the logger's start time zone, or the phone's local
                        // zone when the logger has none.
                        var dataTimeZoneId = device.Properties.StartTimezoneId.Value ?? TimeZoneInfo.Local.Id;
                        TimeZoneInfo dataTimeZoneInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(dataTimeZoneId);
                        var fileName2 = FileUtility.GetHoboFileName(device, DateTime.Now, TimeZoneInfo.Local, dataTimeZoneInfo) + ".hobo";
                        var savedFileResponse = await _fileService.PickSaveFile(rawData, fileName2);

                        // On WinUI the saved file is renamed so its name uses the file's
                        // CreationTimeUTC in place of the DateTime.Now used above.
                        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
                        {
                            string fileName = FileUtility.GetHoboFileName(device, savedFileResponse.CreationTimeUTC, TimeZoneInfo.Local, dataTimeZoneInfo) + ".hobo";
                            _fileService.RenameFile(savedFileResponse.FilePath, fileName);
                        }

                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.MessageReadoutCompleted, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    }
                    else
                    {
                        // No raw data and no header-only case means the readout produced nothing
                        // usable.
                        await NavigationService.HideDialog();
                        await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.ErrorErrorReadingOutLogger, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, ex.Message);
                    await NavigationService.HideDialog();
                    await DialogService.ShowMessage(AppResources.TitleReadout, AppResources.ErrorErrorReadingOutLogger, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
                }
            }
            else if (obj.ReadoutStatus == READOUT_STATUS.PREPARING || obj.ReadoutStatus == READOUT_STATUS.FINISHING)
            {
                // Update state of the progress message
                var description = (obj.ReadoutStatus == READOUT_STATUS.PREPARING) ? AppResources.MessagePreparingForReadout : AppResources.MessageFinishingReadout;
                _readoutDialogStateChangedMessage.Message = description;
                // The tap-to-cancel hint is left out while a firmware update is flagged.
                _readoutDialogStateChangedMessage.Description = IsFirmwareUpdating ? string.Empty : AppResources.MessageTapToCancel;
                _readoutDialogStateChangedMessage.IsInderminate = true;
                _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;

                GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
            }
            else if (obj.SubStatus == STATUS_CODES.STATUS_CANCELLED)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleReadoutCancelled, AppResources.MessageReadoutCancelled, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            }
            else if (obj.Status != STATUS_CODES.STATUS_OK)
            {
                await NavigationService.HideDialog();
                await DialogService.ShowMessage(AppResources.TitleReadoutFailed, AppResources.ErrorErrorWhileReadingData, string.Empty, AppResources.ButtonOK, null, Microsoft.Maui.TextAlignment.Center);
            }
            else
            {
                // Actual data transfered - sending intermediate percantage status
                _readoutDialogStateChangedMessage.Percentage = obj.Percentage;
                _readoutDialogStateChangedMessage.Message = AppResources.MessageReadingOut;
                _readoutDialogStateChangedMessage.Description = IsFirmwareUpdating ? string.Empty : AppResources.MessageTapToCancel;
                _readoutDialogStateChangedMessage.IsInderminate = false;
                // Every readout progress update is tied to the readout dialog ID saved by
                // ReadoutCommandHandler.
                _readoutDialogStateChangedMessage.ID = _readoutUpdateProcessDialogueID;

                GalraLio.AppMessenger.Publish(_readoutDialogStateChangedMessage);
            }
        });
    }

    /// <summary>
    /// On a background task it shows a disconnecting dialog and unsubscribes both message handlers.
    /// It then clears the session device, leaves the screen and announces the closed connection. It
    /// returns true unless one of these steps throws.
    /// </summary>
    internal Task<bool> CloseConnection()
    {
        return Task.Run(async () =>
        {
            await DialogService.ShowInderminate(string.Empty, AppResources.MessageDisconnecting + "In Dev Device", string.Empty, null, TextAlignment.Center);
            // Unsubscribing here as well stops further status messages from reaching this view
            // model after the device is released.
            NorsaFen.Current.Unsubscribe<FirmwareUpdateStatusMessage>(FirmwareUpdateStatus_Handler);
            NorsaFen.Current.Unsubscribe<OffloadResultMessage>(OffloadResultChanged_Handler);

            await NavigationService.HideDialog();
            // The session device is cleared before navigating, so pages shown next already see no
            // connected device.
            GalraLio.Session.ConnectedDevice = null;
            // MacCatalyst goes back one page; other platforms pop to the root page.
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                await NavigationService.NavigateBack();
            }
            else { await NavigationService.PopToRoot(); }
            // Published last, after navigation has finished.
            GalraLio.AppMessenger.Publish(new ClosingDeviceConnectionMessage());
            return true;
        });
    }
}
