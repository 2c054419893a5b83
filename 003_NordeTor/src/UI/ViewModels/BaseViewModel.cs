/*
 * Provides the shared base for the app's view models and a page for sending raw commands to a
 * connected device. BaseViewModel resolves navigation, dialog and analytics services from
 * Bootstrapper.Container, builds analytics property maps, limits Mixpanel events to one per event
 * and screen pair per second on a background task, and opens the calibration popup that matches
 * the connected device's channels. CommandUtilityPageViewModel fills a command list from
 * CommandTable.CommandMapping in the background and lets the user pick a command and its
 * arguments. It runs the command, or a picked script file, through CommandExecuter against Device,
 * and appends timestamped hex traces to Logs before and after each command. The log text can be
 * cleared, or saved to a file and shared.
 */
using CommunityToolkit.Mvvm.Messaging;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Converters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.DevTools;
using LorraVex.Devices;
using LorraVex.Devices.Calibration;
using LorraVex.Devices.Calibration.Conductivity;
using LorraVex.Devices.Calibration.DO;
using LorraVex.Devices.Calibration.WaterDepth;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using OxyPlot;
using OxyPlot.Axes;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using LineSeries = OxyPlot.Series.LineSeries;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using LorraVex.Commands;
using NordeTor.BL.Extensions;
using LorraVex.Platform;

namespace NordeTor.UI.ViewModels
{
    using Command = NordeTor.UI.Utilities.Command;

    public class BaseViewModel : ObservableObject, IViewModel, IDisposable
    {

        /// <summary>
        /// Resolved from the container on every access rather than stored in a field, so callers
        /// get whatever the container supplies at call time; the other static service properties
        /// below work the same way.
        /// </summary>
        public static INavigationService NavigationService { get { return Bootstrapper.Container.GetInstance<INavigationService>(); } }

        public static IMixpanelService MixpanelService { get { return Bootstrapper.Container.GetInstance<IMixpanelService>(); } }

        public static IServiceContainer Container { get { return Bootstrapper.Container; } }

        public static IDialogService DialogService { get { return Bootstrapper.Container.GetInstance<IDialogService>(); } }
        public BaseViewModel()
        {
            // Wiring the command here gives every derived view model back navigation without extra
            // setup.
            BackCommand = new Command(BackButtonTapped);
        }
        public ICommand BackCommand { get; set; }
        /// <summary>
        /// Always fills the three logger keys first, using "Unknown" when the device, its
        /// properties or a single property is null, then writes the extras through the indexer. An
        /// extra with the same key as an earlier entry replaces it, and a null value becomes the
        /// string "null". Example: a null device with extra ("step", null) gives the three
        /// "Unknown" entries plus step = "null".
        /// </summary>
        public static Dictionary<string, object> GetDeviceAnalyticsProperties(IDevice device, params (string key, object value)[] extraProps)
        {
            var result = new Dictionary<string, object>();

            if (device?.Properties is null)
            {
                result["loggerModelName"] = "Unknown";
                result["loggerDeviceType"] = "Unknown";
                result["loggerSerialNumber"] = "Unknown";
            }
            else
            {
                result["loggerModelName"] = device.Properties.ModelName?.Value ?? "Unknown";
                result["loggerDeviceType"] = device.Properties.DeviceType?.ToString() ?? "Unknown";
                result["loggerSerialNumber"] = device.Properties.SerialNumber?.Value ?? "Unknown";
            }


            // The params array is null only when a caller passes null explicitly; the overload
            // below passes an empty array instead.
            if (extraProps is not null)
            {
                foreach (var prop in extraProps)
                {
                    var (key, value) = prop;
                    result[key] = value ?? "null";
                }
            }

            return result;
        }
        public static Dictionary<string, object> GetDeviceAnalyticsProperties(IDevice device) => GetDeviceAnalyticsProperties(device, Array.Empty<(string, object)>());
        private void BackButtonTapped(object obj)
        {
            NavigationService.NavigateBack();
        }
        /// <summary>
        /// Last recorded time per "event_screen" key, shared by all instances. Access is locked
        /// because events are recorded from thread-pool tasks.
        /// </summary>
        private static readonly Dictionary<string, DateTime> _lastEventTimes = new();
        private static readonly TimeSpan _eventInterval = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Fire-and-forget: returns at once, and any failure inside the task is logged rather than
        /// thrown to the caller. A repeat of the same event and screen pair less than one second
        /// after the last recorded one is dropped. Dropped calls do not update the time, so events
        /// at 0.0 s, 0.5 s and 1.2 s record the first and the third.
        /// </summary>
        public static void RecordMixpanelEvent(string eventName, string screenName, Dictionary<string, object>? properties = null)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    // The analytics preference is read when the task runs, not when the method is
                    // called.
                    if (!Preferences.EnableAnalytics || string.IsNullOrWhiteSpace(eventName))
                        return;

                    var key = $"{eventName}_{screenName}";
                    var now = DateTime.UtcNow;

                    // Checking and updating under one lock keeps two concurrent calls with the
                    // same key from both passing the one-second check.
                    lock (_lastEventTimes)
                    {
                        if (_lastEventTimes.TryGetValue(key, out var lastTime) && now - lastTime < _eventInterval)
                            return;

                        _lastEventTimes[key] = now;
                    }
                    await MixpanelService.TrackEventAsync(eventName, screenName, properties);
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError("Mixpanel event not recorded: " + ex.Message);
                }
            });
        }


        /// <summary>
        /// "Scene" is added before the extras. Dictionary.Add throws on a duplicate key, so
        /// extraParameters must not contain "Scene".
        /// </summary>
        protected void RecordEvent(string eventName, string pageName, Dictionary<string, string> extraParameters = null)
        {
            var analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
            var parameters = new Dictionary<string, string>
            {
                { "Scene", pageName }
            };
            if (extraParameters != null)
            {
                extraParameters.ForEach(p => parameters.Add(p.Key, p.Value));
            }
            analyticsDispatcher.RecordEvent(eventName, parameters);
        }
        /// <summary>
        /// Same as the overload above, but with no scene entry, so only the caller's parameters are
        /// sent.
        /// </summary>
        protected void RecordEvent(string eventName, Dictionary<string, string> extraParameters = null)
        {
            var analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();
            var parameters = new Dictionary<string, string>();
            if (extraParameters != null)
            {
                extraParameters.ForEach(p => parameters.Add(p.Key, p.Value));
            }
            analyticsDispatcher.RecordEvent(eventName, parameters);
        }

        /// <summary>
        /// Throws FileNotFoundException, not DirectoryNotFoundException, when the directory is
        /// missing, so callers catching for this check must catch that type.
        /// </summary>
        protected void CheckIfFolderExists(string directory)
        {
            // Check to make sure the source file exists
            if (!Directory.Exists(directory))
            {
                throw new FileNotFoundException("The source file for zipping was not found");
            }
        }

        protected async Task HideDialog()
        {
            await DialogService.Hide();
        }

        public virtual void Takedown()
        { }

        public virtual void OnAppearing()
        { }

        public virtual void OnDisAppearing()
        { }

        public virtual void Dispose()
        {

        }

        /// <summary>
        /// The completed Task&lt;bool&gt; is returned as a plain Task, so awaiting it yields no
        /// value; overrides run their page setup here.
        /// </summary>
        public virtual Task InitializeAsync() => Task.FromResult(false);

        /// <summary>
        /// Its signature matches the MAUI collection synchronization callback. Every access, read
        /// or write, locks on the collection instance itself, so any other code locking the same
        /// instance is serialized with it; context and writeAccess are ignored.
        /// </summary>
        protected void ObservableCollectionCallback(IEnumerable collection, object context, Action accessMethod, bool writeAccess)
        {
            lock (collection)
            { 
                if (accessMethod == null)
                    return;

                accessMethod();
            }
        }

        protected void DisplayChannelInformation(IDevice device)
        {
            try
            {
                var channels = device.Properties.Channels.Select(c => c.Value).ToList();

                foreach (var channel in channels)
                {
                    if (channel is ICO2Channel)
                    {
                        var channeldetails = (ICO2Channel)channel;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Both DO calibration types map to the DissolvedOxygen sensor; calibration types not
        /// listed map to Unknown. Exactly one matching channel opens that channel's calibration
        /// popup directly, more than one opens channel selection, and zero does nothing. An
        /// unlisted type with a single Unknown channel matches no branch, so nothing opens.
        /// </summary>
        public async Task NavigateToCalibrationScreen(CalibrationType type)
        {
            var sensorType = type switch
            {
                CalibrationType.ConductivityCalibration => SensorType.Conductivity,
                CalibrationType.DOPercentSaturationCalibration => SensorType.DissolvedOxygen,
                CalibrationType.DOConcentrationCalibration => SensorType.DissolvedOxygen,
                CalibrationType.RefWaterLevelCalibration => SensorType.WaterDepth,
                _ => SensorType.Unknown
            };

            // This query is lazy, so Count() and First() below each re-enumerate the connected
            // device's channels.
            var channelForCalibration = GalraLio.Session.ConnectedDevice.Device.Properties.Channels
                .Where(x => x.Value.SensorSpec.SensorType == sensorType)
                .Select(x => x.Value);

            if (channelForCalibration.Count() == 1)
            {
                // Each branch casts this result with "as" to the process class for its calibration
                // type and sets SensorPortName on it, so it depends on GetCalibration returning
                // that class.
                var calibrationProcess = GalraLio.Session.ConnectedDevice.Device.GetCalibration(type);

                if (type == CalibrationType.ConductivityCalibration)
                {
                    //Set the sensor port corresponding to conductivity calibration
                    (calibrationProcess as ConductivityCalibrationProcess).SensorPortName = channelForCalibration.First().SensorPort;

                    await NavigationService.NavigateToAsync("ConductivityCalibrationPopup", DisplayType.Popup, calibrationProcess);

                }
                else if (type == CalibrationType.RefWaterLevelCalibration)
                {
                    //we can see water depth calibration view applicable only for IO family devices, and we used waterdepth ctor which is not telling the sensortype
                    //hence we used mbus waterdepth ctor which takes the sensortype and set it inside mbus waterdepthcalibration process
                    (calibrationProcess as MBUSWaterDepthCalibrationProcess).SensorPortName = channelForCalibration.First().SensorPort;

                    await NavigationService.NavigateToAsync("MBUSWaterDepthCalibrationPopup", DisplayType.Popup, calibrationProcess);

                }
                else if (type == CalibrationType.DOPercentSaturationCalibration)
                {
                    (calibrationProcess as DOPercentSaturationCalibrationProcess).SensorPortName = channelForCalibration.First().SensorPort;

                    await NavigationService.NavigateToAsync("DOPercentSaturationCalibrationPopup", DisplayType.Popup, calibrationProcess);
                }
                else if (type == CalibrationType.DOConcentrationCalibration)
                {
                    (calibrationProcess as DOConcentrationCalibrationProcess).SensorPortName = channelForCalibration.First().SensorPort;

                    await NavigationService.NavigateToAsync("DOConcentrationCalibrationPopup", DisplayType.Popup, calibrationProcess);
                }
            }
            else if (channelForCalibration.Count() > 1)
            {
                // The calibration type is passed as the navigation parameter, so the selection
                // popup knows which calibration to start.
                await NavigationService.NavigateToAsync<MBUSCalibration.ChannelSelectionPopupViewModel>(type, DisplayType.Popup);
            }
        }
    }
    /// <summary>
    /// Backs a page that sends commands or scripts to Device and shows a running text log of what
    /// was sent and received.
    /// </summary>
    public class CommandUtilityPageViewModel : BaseViewModel
    {
        #region Variables

        private string _logs = "";
        private string _commandString = "";
        private string _selectCommandText = "Select Command";
        private string _selectArgumentText = "Arguments";

        private readonly IFileService _fileService;
        private readonly IPlatformService _platformService;
        private readonly IShareFileService _shareFileService;
        private readonly IPlatformInfo _platformInfo;
        private readonly IPermissionService _permissionService;
        /// <summary>
        /// Holds BeforeCommandExecution and is handed to CommandExecuter, which calls it with each
        /// command before sending it, or with a message string when there is no command.
        /// </summary>
        private readonly Action<(DeviceCommand, string)> _beforeAction;
        #endregion

        #region Properties

        public IDevice Device { get; set; }
        public ICommand ExecuteCommand { get; set; }
        public ICommand SelectCommand { get; set; }
        public ICommand SelectedDeviceCommandCommand { get; set; }
        public ICommand SelectScriptCommand { get; set; }
        public ICommand ClearLogsCommand { get; set; }
        public ICommand ShareLogsCommand { get; set; }

        public ObservableCollection<IOptionItem> AvailableCommands { get; private set; }

        public string Logs { get { return _logs; } private set => SetProperty(ref _logs, value); }
        public string CommandString { get { return _commandString; } set => SetProperty(ref _commandString, value); }
        public string SelectCommandText { get { return _selectCommandText; } set => SetProperty(ref _selectCommandText, value); }
        public string SelectArgumentText { get { return _selectArgumentText; } set => SetProperty(ref _selectArgumentText, value); }
        private string _argumenmts;
        public string Argumenmts { get { return _argumenmts; } set => SetProperty(ref _argumenmts, value); }
        #endregion

        /// <summary>
        /// All services are injected except IPlatformInfo, which is taken from NorsaFen.Current.
        /// GenerateCommandOptions fills AvailableCommands on a background task, so the list may
        /// still be filling when the constructor returns.
        /// </summary>
        public CommandUtilityPageViewModel(IFileService fileService, IPlatformService platformService, IPermissionService permissionService, IShareFileService shareFileService)
        {
            _fileService = fileService;
            _platformService = platformService;
            _shareFileService = shareFileService;
            _permissionService = permissionService;
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
            ExecuteCommand = new AsyncCommand(ExecuteCommandHandler);
            SelectCommand = new Command(SelectCommandHandler);
            SelectScriptCommand = new Command(SelectScriptHandler);
            ClearLogsCommand = new Command(ClearLogsHandler);
            ShareLogsCommand = new Command(ShareLogsHandler);
            SelectedDeviceCommandCommand = new Command(SelectedDeviceCommand);
            _beforeAction = BeforeCommandExecution;
            AvailableCommands = new ObservableCollection<IOptionItem>();
            GenerateCommandOptions();
        }

        /// <summary>
        /// Called by the option popup with the chosen IOptionItem. It clears earlier arguments so
        /// they are not sent with the new command. A description "x" makes the label "Arguments
        /// (x)"; an empty description leaves it as "Arguments".
        /// </summary>
        private void SelectedDeviceCommand(object selectedCommand)
        {
            Argumenmts = string.Empty;
            CommandString = (selectedCommand as IOptionItem).Value.ToString();
            var cmdDescription = (selectedCommand as IOptionItem).OptionDescription.ToString();
            SelectCommandText = $"Select Command: {CommandString}";

            SelectArgumentText = !string.IsNullOrEmpty(cmdDescription) ? $"Arguments ({cmdDescription})" : "Arguments";
        }
        /// <summary>
        /// Each CommandMapping entry becomes one option whose key, label and value are the command
        /// name. When the entry's Item2 is non-null, the description is produced by calling,
        /// through reflection, a static parameterless method named "ParameterInfo" on the type in
        /// Item1; otherwise it is empty.
        /// </summary>
        private void GenerateCommandOptions()
        {
            _= Task.Run(() =>
            {
                foreach (var m in CommandTable.CommandMapping)
                {
                    var methodName = m.Key;
                    var args = m.Value.Item2;
                    var argsInfo = args == null ? string.Empty : (string)(m.Value.Item1.GetMethod("ParameterInfo").Invoke(null, null));

                    var item = new OptionItem
                    {
                        IsCheckVisible = false,
                        Option = methodName,
                        OptionKey = methodName,
                        OptionDescription = argsInfo,
                        Value = methodName
                    };
                    AvailableCommands.Add(item);
                }
            });
        }

        /// <summary>
        /// Joins each argument as "Name: type" with ", " between entries, deciding on the separator
        /// from whether anything has been written yet. Arguments A and B give "A: &lt;type of
        /// A&gt;, B: &lt;type of B&gt;", and an empty list gives "".
        /// </summary>
        private string GetArgumentsDetails(List<CommandTable.Argument> arguments)
        {
            var result = new StringBuilder();
            foreach (var argument in arguments)
            {
                if (!string.IsNullOrEmpty(result.ToString()))
                {
                    result.Append(", ");
                }
                result.Append($"{argument.Name}: {CommandTable.ConvertTagTypeToString(argument.DataType)}");
            }

            return result.ToString();
        }

        private void ClearLogsHandler(object obj)
        {
            Logs = "";
        }
        /// <summary>
        /// Returns null when storage permission is not currently granted; it only reads the status
        /// and does not request permission. It also returns null when the picker is cancelled.
        /// Otherwise it reads the whole file into memory through the file service.
        /// </summary>
        private async Task<FileData> GetFileDataFromFilePiker()
        {

            var status = await _permissionService.CurrentPermissionStatus(AppPermission.Storage);

            var permissionGranted = status == AppPermissionStatus.Granted;

            ApplicationLogger._LogInfo(this, $"HOBOFileViewerViewModel => Permissions info received {permissionGranted}");

            if (!permissionGranted)
            {
                return null;
            }

            PickOptions options = new()
            {
                PickerTitle = $"Please select a .script file",
            };

            var result = await FilePicker.PickAsync(options);

            if (result == null)
            {
                return null;
            }

            var contentBytes = await _fileService.ReadFileAsync(result.FullPath);

            return new FileData { DataArray = contentBytes, FileName = result.FileName, FilePath = result.FileName };
        }

        /// <summary>
        /// Picks a script file and runs it on a thread-pool task; a cancelled pick or a denied
        /// permission runs nothing.
        /// </summary>
        private void SelectScriptHandler(object obj)
        {
            _ = Task.Run(async () =>
            {
                var fileData = await GetFileDataFromFilePiker();

                if (fileData != null)
                {
                    await Execute(fileData);
                }
            });
        }

        /// <summary>
        /// Shows AvailableCommands in a searchable popup; the chosen option comes back through
        /// SelectedDeviceCommandCommand, not as a return value.
        /// </summary>
        private async void SelectCommandHandler(object obj)
        {
            var availableOptions = new OptionPopupInfo()
            {
                Options = AvailableCommands,
                PopupTitle = "Search Command",
                CallBackCommand = SelectedDeviceCommandCommand,
                HidePopupOnSave = true,
                HeightRequest = -1,
                IsSaveButtonVisible = true,
                DelayInRenderingTheOptionsInMs = 500,
                UseCollectionView = true
            };

            await NavigationService.NavigateToAsync<OptionSelectionPopupViewModel>(availableOptions, DisplayType.Popup);
        }

        private async Task ExecuteCommandHandler()
        {
            await Execute();
        }

        /// <summary>
        /// With no file, the current command runs, and arguments are joined to it with one space:
        /// CommandString "Read" with arguments "1 2" sends "Read 1 2". An empty CommandString
        /// returns without sending. With a file, the bytes are decoded as UTF-8 and run as a
        /// script, with GenerateLogString passed as the callback for results.
        /// </summary>
        private async Task Execute(FileData file = null)
        {
            if (file == null)
            {
                if (string.IsNullOrEmpty(CommandString)) return;

                var fullCommand = string.IsNullOrEmpty(Argumenmts) ? CommandString : CommandString + " " + Argumenmts;
                (DeviceCommand, CommandResponse, string) result = await CommandExecuter.ExecuteCommand((LorraVex.Devices.Device)Device, fullCommand ?? "", _beforeAction);
                GenerateLogString(result);
            }
            else
            {
                var scriptString = System.Text.Encoding.UTF8.GetString(file.DataArray);
                await CommandExecuter.ExecuteScript((LorraVex.Devices.Device)Device, scriptString, _beforeAction, GenerateLogString);
            }
        }

        /// <summary>
        /// When a DeviceCommand is present, logs its name plus hex command bytes and hex argument
        /// bytes; the argument part stays "args&lt;&gt;" when it has none. Otherwise logs the
        /// message string. Each entry is one line stamped in dd-MMM-yyyy HH:mm:ss:fff format.
        /// </summary>
        private void BeforeCommandExecution((DeviceCommand, string) obj)
        {
            if (obj.Item1 is not null)
            {
                var commandString = "";
                commandString += DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss:fff") + " => " + obj.Item1.CommandName + " -> " +
                    "command<" + UtilityMethods.ByteArrayToHexString(obj.Item1.CommandBytes) + ">" + " " + "args<" + (obj.Item1.ArgumentBytes != null ? UtilityMethods.ByteArrayToHexString(obj.Item1.ArgumentBytes) : "") + ">" + "\n";
                this.Logs += commandString;
            }
            else
            {
                var commandString = "";
                commandString += DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss:fff") + " => " + obj.Item2 + "\n";
                this.Logs += commandString;
            }
        }

        /// <summary>
        /// The hex response is logged only when the result's string part is blank; otherwise that
        /// string is not logged and only the separator line is added. An exception while
        /// formatting, such as from a missing response, is logged at info level and nothing is
        /// appended.
        /// </summary>
        private void GenerateLogString((DeviceCommand, CommandResponse, string) result)
        {
            try
            {
                var logString = "";

                if (string.IsNullOrWhiteSpace(result.Item3))
                {
                    logString += DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss:fff") + " => response<" + UtilityMethods.ByteArrayToHexString(result.Item2.ResponseData) + ">" + "\n";
                }
                logString += "-----------------------------------\n";
                this.Logs += logString;
            }
            catch (System.Exception ex)
            {
                ApplicationLogger._LogInfo(this, ex.Message);
            }
        }

        /// <summary>
        /// The file name is the current timestamp with characters invalid in file names removed. It
        /// is placed under the platform root's Logs folder and given a versioned name if it exists,
        /// with ".txt" added after versioning. The same full path is used to save and then to
        /// share.
        /// </summary>
        private async void ShareLogsHandler(object obj)
        {
            var logsFolderName = "Logs";

            var filePath = DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss:fff").RemoveInvalidCharactersForFileName();
            filePath = Path.Combine(GetFolderPath(logsFolderName), filePath).GetVersionedFileNameIfExist() + ".txt";


            await _fileService.PickSaveTextFile(Logs, filePath,logsFolderName);
            await ShareExportFileAsync(filePath, "Exported log file to the default location", logsFolderName);
        }

        /// <summary>
        /// On WinUI and Mac Catalyst the file is shared at once on the main thread and the file
        /// under the file service's root and folder is deleted afterwards. On other platforms a
        /// message is shown, and the file is shared only when the user picks the Share button,
        /// which makes result true.
        /// </summary>
        private async Task ShareExportFileAsync(string exportedFilePath, string exportMessage, string folder)
        {
            await NavigationService.HideDialog();

            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.MacCatalyst)
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await ShareFileByExtenstions(exportedFilePath, folder, true);

                    var rootPath = _fileService.GetRootFolderPath();

                    _fileService.DeleteFile(Path.Combine(rootPath, folder, exportedFilePath));

                });
            }
            else
            {
                await DialogService.ShowMessage(Resources.AppResources.TitleExporting, exportMessage, "", Resources.AppResources.ButtonShare, Resources.AppResources.ButtonOK, async result =>
                {
                    if (result)
                    {
                        await NavigationService.HideDialog();
                        await ShareFileByExtenstions(exportedFilePath, folder, true);
                    }
                }, Microsoft.Maui.TextAlignment.Center);
            }
        }
        /// <summary>
        /// Builds the path as the file service root, then folder if given, then the file path;
        /// hides any open dialog first when hideDialog is true.
        /// </summary>
        public async Task ShareFileByExtenstions(string exportedFilePath, string folder = "", bool hideDialog = true)
        {
            var rootPath = _fileService.GetRootFolderPath();

            if (!string.IsNullOrEmpty(folder))
            {
                rootPath = Path.Combine(rootPath, folder);
            }
            var fullPath = Path.Combine(rootPath, exportedFilePath);

            if (hideDialog)
            {
                await NavigationService.HideDialog();
            }
            await _shareFileService.ShareFileAsync(fullPath);
        }
        /// <summary>
        /// Uses the platform service's root directory, which may differ from the file service root
        /// used when sharing and deleting.
        /// </summary>
        string GetFolderPath(string folderName) => Path.Combine(_platformService.GetRootOnsetDirectory(), folderName);

    }
}
