/*
 * Parses a HOBO data file into channels and chart data, exports those channels to CSV or XLSX or
 * shares a copy of the original file, and then hands the result to a per-platform share flow.
 * Parsing runs from ParseCurrentSelectedFile through ParseData to ProcessParsedData.
 * ProcessParsedData sets ExportChannels and ExportFilePath, and ExportDataFile formats nothing
 * until both are set. Each export opens a cancellable progress dialog with ShowExportDialog,
 * formats through ExportDataFile, saves through the file service, and passes the saved path to
 * ShareExportFileAsync. The cancel callback and ExportStatus_Handler both change the one shared
 * _exportDialog message and republish it to refresh the open dialog.
 */
#region

using System.ComponentModel;
using System.Windows.Input;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Helpers;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common.HOBO;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Metadata;
using LorraVex.Devices.Properties;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.Platform;
using LorraVex.Sensors;
using LorraVex.Utilities;
using Syncfusion.Maui.Expander;
using NordeTor.BL.Helpers;
using NordeTor.UI.Enums;
using NordeTor.UI.Services;
using LorraVex.HOBO.Export;
using DeviceInfo = Microsoft.Maui.Devices.DeviceInfo;
using DevicePlatform = Microsoft.Maui.Devices.DevicePlatform;
using TextAlignment = Microsoft.Maui.TextAlignment;
using ApplicationLogger = NordeTor.BL.Helpers.ApplicationLogger;
using MainThread = Microsoft.Maui.ApplicationModel.MainThread;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Services.PermissionService;

#endregion

namespace NordeTor.UI.ViewModels.HoboFileViewer;

/// <summary>
/// Holds parse state in parsedFile, ExportChannels, HOBODataViewModel and _lastParser, and the
/// export methods read that state later, so a file has to be parsed before any export can produce
/// data.
/// </summary>
public class BaseFileExportViewModel : BaseViewModel
{
    /// <summary>
    /// The command argument is passed on as obj. Null means the output is named ExportFileName
    /// exactly; any other value makes the name through BuildExportFileName.
    /// </summary>
    public ICommand ExportCsvFileCommand { get; set; }

    public ICommand ExportXlsxFileCommand { get; set; }

    public ICommand ExportHOBOFileCommand { get; set; }

    protected readonly IFileService _fileService;

    protected readonly IShareFileService _shareFileService;

    protected readonly IPermissionService _permissionService;

    protected readonly IPlatformService _platformService;

    protected readonly IPlatformInfo _platformInfo;

    protected readonly AnalyticsDispatcher _analyticService;

    protected readonly IAppVersion _appVersion;

    /// <summary>
    /// Empty means no zone has been chosen yet. The SelectedTimeZone getter fills it with the local
    /// zone id on first read.
    /// </summary>
    protected string selectedTimeZone = "";

    /// <summary>
    /// Set by ParseCurrentSelectedFile, and copied into ExportFilePath by ProcessParsedData once
    /// parsing succeeds.
    /// </summary>
    protected string _currentParsedFileName = string.Empty;

    protected ParsedFileInfo _currentParsedFileArray;

    /// <summary>
    /// GenerateReferenceWaterLevelList fills this list on a background task.
    /// GetReferenceWaterLevelList returns this same instance, so a caller can see it while it is
    /// being cleared and refilled.
    /// </summary>
    private List<IOptionItem> _referenceWaterLevelList = new();

    public bool IsChartRefresing { get; protected set; }

    public FileData CurrentSelectedFileData { get; set; }

    /// <summary>
    /// Base name with no extension. The export methods add .csv, .xlsx, .hobo or .rxhobo
    /// themselves.
    /// </summary>
    public string ExportFileName;

    public ReportType? ExportType;

    /// <summary>
    /// Null until ProcessParsedData runs. ExportDataFile checks it before it formats anything.
    /// </summary>
    protected List<IParsedChannel> ExportChannels;

    public string ExportFilePath { get; set; }

    /// <summary>
    /// Result of the last ParseData call. The assistant visibility checks return false while it is
    /// null.
    /// </summary>
    protected IHOBOParsedFile parsedFile;

    /// <summary>
    /// Kept so that ExportDataFile can copy deployment snapshots from the RX parser that produced
    /// the current file.
    /// </summary>
    private IHOBOParser _lastParser;

    /// <summary>
    /// Id returned by ShowInderminate. It is stamped onto _exportDialog before each publish, so
    /// every update carries the id of the dialog that is currently open.
    /// </summary>
    protected Guid _exportDialogID;

    protected DialogStateChangedMessage _readFileStatusDialog = new();

    protected DialogStateChangedMessage _exportDialog = new();

    protected Guid _readFileStatusDialogID;

    /// <summary>
    /// Platform info and the analytics dispatcher come from the static containers rather than from
    /// the constructor parameters.
    /// </summary>
    public BaseFileExportViewModel(IShareFileService shareFileService, IPermissionService permissionService, IPlatformService platformService, IFileService fileService, IAppVersion appVersion)
    {
        _fileService = fileService;
        _shareFileService = shareFileService;
        _permissionService = permissionService;
        _platformService = platformService;
        _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();
        _appVersion = appVersion;
        _analyticService = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

        // Task.Run moves the dialog and the formatting off the calling thread. The dialog is shown
        // first so that its cancellation token exists before the export starts.
        ExportCsvFileCommand = new Utilities.Command((object obj) =>
        {
            Task.Run(async () =>
            {
                var cancellationTokenSource = await ShowExportDialog(AppResources.MessageExportingToCSV);
                await ExportHOBOFileToCsv(obj, cancellationTokenSource);
            });
        });

        ExportXlsxFileCommand = new Utilities.Command((object obj) =>
        {
            Task.Run(async () =>
            {
                var cancellationTokenSource = await ShowExportDialog(AppResources.MessageExportingToXLSX);
                await ExportHOBOFileToXlsx(obj, cancellationTokenSource);
            });
        });

        // With a null argument, the hobo folder is rebuilt empty and the source file is copied
        // into it as ExportFileName plus .rxhobo or .hobo. For example, "Site1" on a non-Rx device
        // becomes <root>/hobo/Site1.hobo. With any other argument, the stored file name is shared
        // as it is.
        ExportHOBOFileCommand = new AsyncCommand<object>(async (object obj) =>
        {
            string filePath = CurrentSelectedFileData.FileName;
            if (obj == null)
            {
                // Deleting and then recreating the folder leaves only the new copy in it. The copy
                // overwrites any file with the same name.
                if (Directory.Exists(GetFolderPath("hobo")))
                {
                    Directory.Delete(GetFolderPath("hobo"), true);
                }

                Directory.CreateDirectory(GetFolderPath("hobo"));
                if (UtilityMethods.IsRxManagerDevice(HOBODataViewModel.ParsedFile.Device.Properties.ModelNumber.Value))
                {
                    filePath = Path.Combine(GetFolderPath("hobo"), ExportFileName) + ".rxhobo";
                }
                else
                {
                    filePath = Path.Combine(GetFolderPath("hobo"), ExportFileName) + ".hobo";
                }

                fileService.CopyFile(CurrentSelectedFileData.FilePath, filePath, true);
            }

            await NavigationService.HideDialog();
            // The empty folder argument makes ShareFileByExtenstions record the Export_To_HOBO
            // event with the file name. On UWP it can also make it share the original file path.
            await ShareExportedFile(filePath, ReportType.HOBO, CurrentSelectedFileData.DataArray, "Export_To_HOBO", "");
        });

        // The future-date logger is subscribed only when Exists reports no subscription for this
        // message type. This keeps later instances of the view model from adding more handlers.
        if (!NorsaFen.Current.Exists<FutureDateLoggedMessage>())
        {
            NorsaFen.Current.Subscribe<FutureDateLoggedMessage>(LogFutureDateEvent());
        }
    }

    #region ObservableProperties

    private Chart _hOBODataViewModel;

    private bool _isHoboFileOpened;

    private bool _isDataAssistantAvailable;

    private bool _isPCAssistantAvailable;

    private bool _isConductivityAssistantAvailable;

    private bool _isKwhAndPulseScalingAssistantAvailable;

    private bool _isOpenExternalHoboFileVisible;

    private bool _isBusy;

    /// <summary>
    /// The setter also raises a change for ShouldShowHOBOInfoIcon, so bindings that derive from the
    /// opened state refresh at the same time.
    /// </summary>
    public bool IsHoboFileOpened
    {
        get { return _isHoboFileOpened; }
        set
        {
            SetProperty(ref _isHoboFileOpened, value);
            OnPropertyChanged(nameof(HOBOFileViewerViewModel.ShouldShowHOBOInfoIcon));
        }
    }

    public bool IsDataAssistantAvailable
    {
        get { return _isDataAssistantAvailable; }
        set { SetProperty(ref _isDataAssistantAvailable, value); }
    }

    public bool IsPCAssistantAvailable
    {
        get { return _isPCAssistantAvailable; }
        set { SetProperty(ref _isPCAssistantAvailable, value); }
    }

    public bool IsConductivityAssistantAvailable
    {
        get { return _isConductivityAssistantAvailable; }
        set { SetProperty(ref _isConductivityAssistantAvailable, value); }
    }

    public bool IsKwhAndPulseScalingAssistantAvailable
    {
        get { return _isKwhAndPulseScalingAssistantAvailable; }
        set { SetProperty(ref _isKwhAndPulseScalingAssistantAvailable, value); }
    }

    public bool IsOpenExternalHoboFileVisible
    {
        get { return _isOpenExternalHoboFileVisible; }
        set { SetProperty(ref _isOpenExternalHoboFileVisible, value); }
    }

    public bool IsBusy
    {
        get { return _isBusy; }
        set { SetProperty(ref _isBusy, value); }
    }

    public Chart HOBODataViewModel
    {
        get { return _hOBODataViewModel; }
        set { SetProperty(ref _hOBODataViewModel, value); }
    }

    /// <summary>
    /// The getter falls back to TimeZoneInfo.Local.Id whenever the field is empty, and it writes
    /// the field directly without raising PropertyChanged. Setting "" therefore makes the next read
    /// return the local zone again.
    /// </summary>
    public string SelectedTimeZone
    {
        get
        {
            if (!string.IsNullOrEmpty(selectedTimeZone))
            {
                return selectedTimeZone;
            }

            selectedTimeZone = TimeZoneInfo.Local.Id;
            return selectedTimeZone;
        }
        set { SetProperty(ref selectedTimeZone, value); }
    }

    #endregion

    /// <summary>
    /// Example: GetFolderPath("CSVs") returns the platform's root Onset directory joined with
    /// "CSVs".
    /// </summary>
    protected string GetFolderPath(string folderName)
    {
        return Path.Combine(_platformService.GetRootOnsetDirectory(), folderName);
    }

    public List<IOptionItem> GetReferenceWaterLevelList()
    {
        return _referenceWaterLevelList;
    }

    /// <summary>
    /// Builds the analytics payload for a future-date message. Any exception thrown while reading
    /// device properties is logged and swallowed, so the message handler never throws.
    /// </summary>
    private Action<FutureDateLoggedMessage> LogFutureDateEvent()
    {
        return futureDateLoggedMessage =>
        {
            try
            {
                var eventData = new Dictionary<string, string>
                {
                    {"Serial_Number", futureDateLoggedMessage.Device.Properties.SerialNumber.Value},
                    {"Model", futureDateLoggedMessage.Device.Properties.ModelNumber.Value.ToString()},
                    {
                        "Configured_DateTime",
                        futureDateLoggedMessage.Device.Properties.StartTime.Value + "(" + futureDateLoggedMessage.Device.Properties.StartTimezoneId.Value + ")"
                    },
                    {"Future_DateTime", futureDateLoggedMessage.FutureDateTime.ToString()},
                    {"IsEvent", futureDateLoggedMessage.IsEvent.ToString()},
                    {"Is_Burst_Mode", (futureDateLoggedMessage.Device.Properties.LoggingMode.Value == LoggingMode.Burst) ? "True" : "False"},
                    {"Is_Stats_Enabled", (futureDateLoggedMessage.Device.Properties.IsStatsLoggingEnabled.Value) ? "True" : "False"},
                    {"File_Name", futureDateLoggedMessage.FileName}
                };
                // On an MX2001 with multi-rate intervals, each interval is written as
                // "Interval:<seconds> Samples:<points>", and the interval that matches the last
                // entry reports 0 samples. For example, 60s×100 followed by 300s×50 gives
                // "Interval:60 Samples:100,Interval:300 Samples:0". Null intervals are skipped.
                if (UtilityMethods.IsMX2001(futureDateLoggedMessage.Device.Properties.ModelNumber.Value) &&
                    futureDateLoggedMessage.Device.Properties.MultiRateLoggingIntervals != null &&
                    futureDateLoggedMessage.Device.Properties.MultiRateLoggingIntervals.Value.Any())
                {
                    var loggingIntervals = new List<string>();
                    foreach (var loggingInterval in futureDateLoggedMessage.Device.Properties.MultiRateLoggingIntervals.Value)
                    {
                        if (loggingInterval != null)
                        {
                            var points = (loggingInterval == futureDateLoggedMessage.Device.Properties.MultiRateLoggingIntervals.Value.LastOrDefault())
                                ? 0
                                : loggingInterval.Points;
                            loggingIntervals.Add("Interval:" + loggingInterval.Interval.TotalSeconds + " Samples:" + points);
                        }
                    }

                    eventData.Add("Logging_Interval", string.Join(",", loggingIntervals));
                }
                else
                {
                    // Every other device, or an MX2001 with no intervals, reports its single
                    // logging interval in seconds.
                    eventData.Add("Logging_Interval", futureDateLoggedMessage.Device.Properties.LoggingInterval.Value.TotalSeconds.ToString());
                }

                RecordEvent("Future_Date", eventData);
                ApplicationLogger._LogInfo(this, $"Logged future date event", nameof(LogFutureDateEvent));
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"Error occured while recording future date event: {ex.Message}", "", nameof(LogFutureDateEvent));
            }
        };
    }

    /// <summary>
    /// The cancellation check comes before the result check, so a cancelled export hides the dialog
    /// even if data came back.
    /// </summary>
    private async Task ExportHOBOFileToCsv(object obj, CancellationTokenSource cancellationTokenSource)
    {
        var (exportedFilePath, rawData) = await ExportCsvDataFile(obj, cancellationTokenSource.Token);
        if (cancellationTokenSource.IsCancellationRequested)
        {
            await NavigationService.HideDialog();
            return;
        }

        // An empty path means ExportDataFile produced nothing, either from an error already
        // reported as a toast or from having no channels to export; either way it has closed the
        // dialog, and hiding again here would close the toast.
        if (exportedFilePath == string.Empty)
        {
            return;
        }

        await NavigationService.HideDialog();
        string exportMessage = AppResources.MessageExportedCSV;
        // On Android, the generic success text replaces the CSV-specific message.
        if (_platformInfo.CurrentPlatform == Platform.droid)
        {
            exportMessage = AppResources.MessageExportSuccessful;
        }

        await ShareExportFileAsync(exportedFilePath, ReportType.CSV, rawData, exportMessage, "Export_To_CSV", "CSVs");
    }

    /// <summary>
    /// Follows the same order as the CSV path: cancellation first, then an empty path meaning the
    /// dialog is already handled, then the share prompt.
    /// </summary>
    private async Task ExportHOBOFileToXlsx(object obj, CancellationTokenSource cancellationTokenSource)
    {
        var (exportedFilePath, rawData) = await ExportXlsxDataFile(obj, cancellationTokenSource.Token);
        if (cancellationTokenSource.IsCancellationRequested)
        {
            await NavigationService.HideDialog();
            return;
        }

        if (exportedFilePath == string.Empty)
        {
            return;
        }

        await NavigationService.HideDialog();
        string exportMessage = AppResources.MessageExportedXLSX;
        if (_platformInfo.CurrentPlatform == Platform.droid)
        {
            exportMessage = AppResources.MessageExportSuccessful;
        }

        await ShareExportFileAsync(exportedFilePath, ReportType.XLSX, rawData, exportMessage, "Export_To_XLSX", "XLSXs");
    }

    /// <summary>
    /// Closes any open dialog, then shows an indeterminate dialog. Tapping it switches the shared
    /// message to the cancelling text, publishes that, and cancels the token. The caller passes the
    /// returned source's Token into the export.
    /// </summary>
    private async Task<CancellationTokenSource> ShowExportDialog(string exportMessage)
    {
        var cancellationTokenSource = new CancellationTokenSource();
        await NavigationService.HideDialog();
        _exportDialog.Message = exportMessage;
        _exportDialogID = await DialogService.ShowInderminate(
            AppResources.TitleExporting,
            exportMessage,
            AppResources.MessageTapToCancel,
            () =>
            {
                _exportDialog.Message = AppResources.MessageCancellingExport;
                _exportDialog.Description = "";
                _exportDialog.IsInderminate = true;
                _exportDialog.ID = _exportDialogID;
                GalraLio.AppMessenger.Publish(_exportDialog);
                // The guard makes repeated taps harmless, because the token is cancelled only
                // once.
                if (cancellationTokenSource != null && !cancellationTokenSource.IsCancellationRequested)
                {
                    cancellationTokenSource.Cancel();
                }
            },
            TextAlignment.Center);
        return cancellationTokenSource;
    }

    /// <summary>
    /// Works out which path to share. On UWP, when the selected file lives outside the root folder
    /// and no folder is given, the original file path is used. Otherwise the path is
    /// root[/folder]/exportedFilePath. For example, root R, folder "CSVs" and "a.csv" give
    /// R/CSVs/a.csv. Path.Combine returns its second argument when that argument is rooted, so full
    /// paths from the export methods pass through unchanged.
    /// </summary>
    public async Task ShareFileByExtenstions(string exportedFilePath, ReportType reportType, object rawData = null, string folder = "", bool hideDialog = true)
    {
        string fullPath;
        string rootDir = _fileService.GetRootFolderPath();
        if (_platformInfo.CurrentPlatform == Platform.UWP && !CurrentSelectedFileData.FilePath.Contains(rootDir) && string.IsNullOrEmpty(folder))
        {
            fullPath = CurrentSelectedFileData.FilePath;
        }
        else
        {
            if (!String.IsNullOrEmpty(folder))
            {
                rootDir = Path.Combine(rootDir, folder);
            }

            fullPath = Path.Combine(rootDir, exportedFilePath);
        }

        if (hideDialog)
        {
            await NavigationService.HideDialog();
        }

        // An empty folder marks the HOBO-file share, and only that case records its event here.
        // CSV and XLSX shares record theirs in the caller.
        if (string.IsNullOrEmpty(folder))
        {
            RecordEvent("Export_To_HOBO", "HOBO Files", new Dictionary<string, string> {{"FileName", exportedFilePath}, {"FullFilePath", fullPath}});
        }

        // On WinUI, reports other than PDF go through ShareFilesAsync with the raw content paired
        // to the path. Every other platform, and PDF, shares the resolved full path.
        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI && reportType != ReportType.PDF)
        {
            await _shareFileService.ShareFilesAsync(reportType, new List<(string path, object exportedContent)> {(exportedFilePath, rawData)});
        }
        else
        {
            await _shareFileService.ShareFileAsync(fullPath);
        }
    }

    /// <summary>
    /// ExportDataFile returns a byte[] here, which is saved into XLSXs. When nothing was formatted
    /// the method returns (string.Empty, null), and callers take the empty path to mean the dialog
    /// has already been dealt with.
    /// </summary>
    public async Task<(string exportedFilePath, object rawData)> ExportXlsxDataFile(object obj, CancellationToken cancellationToken)
    {
        var xlsxFormatter = new XlsxFileFormatter(HOBODataViewModel.ParsedFile.Device, XlsFileFormat.MX);
        object data = await ExportDataFile(obj, xlsxFormatter, cancellationToken);
        if (data != null)
        {
            var foldername = "XLSXs";
            var filePath = (obj == null) ? ExportFileName : BuildExportFileName();
            // The extension is added after versioning, so the existence check runs on the path
            // without .xlsx.
            filePath = FileUtility.GetVersionedFileNameIfExist(Path.Combine(GetFolderPath(foldername), filePath)) + @".xlsx";
            await _fileService.PickSaveFile((byte[]) data, filePath, foldername);
            return (filePath, data);
        }

        return (string.Empty, null);
    }

    /// <summary>
    /// Mirrors the XLSX path. The CSV formatter's output is cast to List&lt;string&gt; and saved as
    /// text into CSVs.
    /// </summary>
    public async Task<(string exportedFilePath, object rawData)> ExportCsvDataFile(object obj, CancellationToken cancellationToken)
    {
        var csvFormatter = new CsvFileFormatter();
        object data = await ExportDataFile(obj, csvFormatter, cancellationToken);
        if (data != null)
        {
            var foldername = "CSVs";
            var filePath = (obj == null) ? ExportFileName : BuildExportFileName();
            filePath = FileUtility.GetVersionedFileNameIfExist(Path.Combine(GetFolderPath(foldername), filePath)) + @".csv";
            await _fileService.PickSaveTextFile((List<string>) data, filePath, foldername);
            return (filePath, data);
        }

        return (string.Empty, null);
    }

    /// <summary>
    /// The file's UTC creation time is converted to the local zone id, then passed to
    /// GetHoboFileName along with both the local and the selected zone info. A non-null name
    /// overrides ExportFileName.
    /// </summary>
    protected string BuildExportFileName(string name = null)
    {
        var tzo = TimeZoneInfo.Local.Id;
        var currentTime = CurrentSelectedFileData.CreationTimeUTC.ConvertFromUTCDateToPreferredTimeZone(tzo);
        TimeZoneInfo selectedTimeZoneInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(SelectedTimeZone);
        return FileUtility.GetHoboFileName(name == null ? ExportFileName : name, currentTime, TimeZoneInfo.Local, selectedTimeZoneInfo);
    }

    /// <summary>
    /// Returns the formatter's output, or null in three cases. If channels or path are missing, or
    /// ExportChannels is empty, it hides the dialog. If an exception is thrown, it hides the dialog
    /// and shows an error toast. Callers turn null into an empty path.
    /// </summary>
    private async Task<object> ExportDataFile(object obj, IFileFormatter FileFormatter, CancellationToken cancellationToken)
    {
        var _logger = NorsaFen.Current.Logger;
        try
        {
            // Export needs channels and a path, which ProcessParsedData sets once a file is
            // parsed. Otherwise the method closes the dialog, returns null and nothing is written.
            if (ExportChannels != null && ExportFilePath != null && !ExportFilePath.Equals(""))
            {
                var deviceData = HOBODataViewModel.ParsedFile.Device;
                var converter = new DevicePropertyToObjectService<DeviceConfiguratioInfo>(_logger);
                // The converter needs the concrete Device type. A different IDevice implementation
                // makes this cast throw, and the catch below handles it.
                var deviceConfiguration = converter.Convert((Device) deviceData);
                Dictionary<int, string> channelNames = GetSensorChannelNames();
                // Snapshots are copied only from an RXHOBOParser that has at least one. The ?.
                // operator skips a null list.
                if (_lastParser is RXHOBOParser parser)
                {
                    if (parser.DeploymentSnapshots?.Count > 0)
                    {
                        deviceConfiguration.RxDeploymentSnapshots = parser.DeploymentSnapshots;
                    }
                }

                // The device information header is built before the channel count is checked, so
                // it is set even when no data follows.
                FileFormatter.DeviceInformation = deviceConfiguration.GetDeviceInformation(deviceData, ExportChannels, channelNames, SelectedTimeZone, _appVersion.ToString(), Preferences.Units == Units.Standard);
                if (ExportChannels.Count > 0)
                {
                    var channelParser = new ChannelParser(ExportChannels, Preferences.Units == Units.Standard, "MM/dd/yyyy HH:mm:ss");
                    var customColumnHeaderMap = new Dictionary<string, string>();
                    // Only channels that have readings count here. The header takes the minimum
                    // and maximum time from the first such channel only, so the zone abbreviation
                    // reflects that channel's span.
                    var parsedChannelsWithData = ExportChannels.Where(x => x.Readings.Any());
                    if (parsedChannelsWithData.Any())
                    {
                        var allDataMins = parsedChannelsWithData.Select(x => { return x.Readings.Min(a => a.Time); }).FirstOrDefault();
                        var allDataMaxes = parsedChannelsWithData.Select(x => { return x.Readings.Max(a => a.Time); }).FirstOrDefault();
                        customColumnHeaderMap.Add("dateTimeColName", AppResources.DateTime + " (" + NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimezoneAbbrivationForDateRange(allDataMins, allDataMaxes, SelectedTimeZone) + ")");
                    }

                    object data = channelParser.FormatData(FileFormatter, customColumnHeaderMap, deviceData as Device, cancellationToken);
                    return data;
                }
            }

            await HideDialog();
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, $"{nameof(HOBOFileViewerViewModel)}:{nameof(ExportDataFile)}" + $"Failed to export file => {ExportFilePath}", "", nameof(ExportDataFile));
            ApplicationLogger._LogError(this, ex.ToString(), "", nameof(ExportDataFile));
            await HideDialog();
            await DialogService.ShowToast(AppResources.ErrorExportFailedMessage, ToastType.Error);
        }

        return null;
    }

    /// <summary>
    /// Maps channel ordinals to sensor names, using the last metadata category for the model. Each
    /// entry with a non-null Ordinal maps int.Parse(ordinal) to the first PropertyName. For
    /// example, {Ordinal: 2, PropertyName: ["Temp"]} gives {2: "Temp"}. Ordinals must be unique and
    /// numeric, because Dictionary.Add and int.Parse both throw otherwise.
    /// </summary>
    protected Dictionary<int, string> GetSensorChannelNames()
    {
        var sensorNames = UtilityMethods.GetModelNumberFromPID(HOBODataViewModel.ParsedFile.Device.Properties.ModelNumber.Value);
        KeyValuePair<string, object> cats = MetadataExtractor.GetCategories(sensorNames).LastOrDefault();
        var channelNames = new Dictionary<int, string>();
        // If the last category's value is not a List<object>, the method returns an empty map
        // rather than failing.
        if (cats.Value is not List<object> categories)
        {
            return channelNames;
        }

        foreach (object catg in categories)
        {
            var sensorEntry = (Dictionary<string, object>) catg;
            if (sensorEntry.ContainsKey("Ordinal"))
            {
                object ordinal = sensorEntry["Ordinal"];
                if (ordinal != null)
                {
                    var sensorName = ((List<object>) sensorEntry["PropertyName"]).First().ToString();
                    channelNames.Add(int.Parse(ordinal.ToString()), sensorName);
                }
            }
        }

        return channelNames;
    }

    /// <summary>
    /// UWP and Mac share straight away on the main thread with no prompt. Android shows a message
    /// with a single Share button. Every other platform shows Share and Done, where Done publishes
    /// ExportResetMessage instead of sharing.
    /// </summary>
    protected async Task ShareExportFileAsync(string exportedFilePath, ReportType reportType, object rawData, string exportMessage, string eventType, string folder)
    {
        await NavigationService.HideDialog();
        if (_platformInfo.CurrentPlatform == Platform.UWP || _platformInfo.CurrentPlatform == Platform.Mac)
        {
            // BeginInvokeOnMainThread does not wait. This method returns before the share
            // finishes, and the event is recorded only after the share completes.
            global::Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                await ShareFileByExtenstions(exportedFilePath, reportType, rawData, folder);
                RecordEvent(eventType);
            });
        }
        else if (_platformInfo.CurrentPlatform == Platform.droid)
        {
            await DialogService.ShowMessage(AppResources.DataFileExportAndShare, exportMessage, string.Empty, index: async index => { await ShareExportedFile(exportedFilePath, reportType, rawData, eventType, folder); }, TextAlignment.Center, AppResources.ButtonShare);
        }
        else
        {
            await DialogService.ShowMessage(AppResources.DataFileExportAndShare, exportMessage, "", AppResources.ButtonShare, AppResources.ButtonNameDone, async result =>
            {
                if (result)
                {
                    await ShareExportedFile(exportedFilePath, reportType, rawData, eventType, folder);
                }
                else
                {
                    GalraLio.AppMessenger.Publish(new ExportResetMessage());
                }
            }, TextAlignment.Center);
        }
    }

    /// <summary>
    /// Closes the current dialog before opening the share sheet, and records the analytics event
    /// only after the share call returns.
    /// </summary>
    private async Task ShareExportedFile(string exportedFilePath, ReportType reportType, object rawData, string eventType, string folder)
    {
        await NavigationService.HideDialog();
        await ShareFileByExtenstions(exportedFilePath, reportType, rawData, folder);
        RecordEvent(eventType);
    }

    /// <summary>
    /// Parses the bytes with a parser chosen for them, then drops hidden event channels and builds
    /// the chart. It sets the assistant flags and the time zone, and returns the remaining
    /// channels. It returns null when the parser yields nothing. IsBusy is cleared in finally, and
    /// exceptions still reach the caller.
    /// </summary>
    public async Task<List<IParsedChannel>> ParseData(string filename, byte[] data, LorraVex.HOBO.TimezoneConversionParameters timeZoneConversionInfo = null)
    {
        try
        {
            HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.INITIALIZING, 0);
            _lastParser = HOBOParserFactory.CreateParser(data,filename);
            IHOBOParser parser = _lastParser;
            LorraVex.Common.MeasurementSystem systemOfMeasurements = Preferences.Units == Units.Standard
                ? LorraVex.Common.MeasurementSystem.US
                : LorraVex.Common.MeasurementSystem.SI;
            parsedFile = await parser.ParseData(data, systemOfMeasurements, timeZoneConversionInfo, filename);

            if (parsedFile == null)
            {
                return null;
            }

            // hiddenEvents holds pairs of event code and sub-event code. When
            // ExportBatteryDataEvent is on, the (14, 52) pair is dropped from the list, so
            // matching channels stay visible.
            var stopAndStartLoggingEvents = HOBOEventTable.hiddenEvents;
            if (Preferences.ExportBatteryDataEvent)
            {
                stopAndStartLoggingEvents = stopAndStartLoggingEvents.Where(x => x != (14, 52)).ToList();
            }

            var hiddenEvent = stopAndStartLoggingEvents.Select(x => x.Item1).ToArray();
            var hiddenSubEvent = stopAndStartLoggingEvents.Select(x => x.Item2).ToArray();
            // Event and sub-event codes are matched independently, and only SensorType.Unknown
            // channels are removed. With hidden pairs (1,2) and (3,4), a channel with codes (1,4)
            // is removed as well.
            parsedFile.Channels.RemoveAll(x =>
                x.SensorType == SensorType.Unknown
                && x.EventCode.IsEqualsToAny(hiddenEvent)
                && x.SubEventCode.IsEqualsToAny(hiddenSubEvent));

            var chartDataBuilder = new ChartDataBuilder();
            IsBusy = true;
            // The chart is built before the time zone is resolved. Its axis title is filled in
            // further down, once SelectedTimeZone is set.
            HOBODataViewModel = chartDataBuilder.BuildChartData(filename, parsedFile);

            IsOpenExternalHoboFileVisible = UtilityMethods.IsMX2001(parsedFile.Device.Properties.ModelNumber.Value);
            IsDataAssistantAvailable = IsWaterLevelDataAssistantVisible();
            IsPCAssistantAvailable = IsPSCDataAssistantVisible();
            IsConductivityAssistantAvailable = IsConductivityAssistantVisible();
            IsKwhAndPulseScalingAssistantAvailable = IsKwhAndPulseScalingAssistantVisible();
            // The default zone comes from the device's StartTZString. On WinUI it is passed
            // through the time zone service to get that platform's id. An explicit conversion
            // target overrides it below.
            var mobileTimeZone = parsedFile.Device.Property<string>("StartTZString").Value;
            if (DeviceInfo.Platform == DevicePlatform.WinUI)
            {
                mobileTimeZone = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(mobileTimeZone).Id;
            }

            SelectedTimeZone = timeZoneConversionInfo == null
                ? mobileTimeZone
                : timeZoneConversionInfo.TargetTimeZone;
            // Reads the field, which the setter above has just updated.
            var timeZoneAbbrevations = GetTimezoneAbbrivationsForChart(selectedTimeZone);
            HOBODataViewModel.AxisTimeZoneTitle = AppResources.LabelTime + " (" + timeZoneAbbrevations + ")";
            if (parser is RXHOBOParser)
            {
                HOBODataViewModel.MessageBelowLegend = AppResources.RxDataInformationMessageLabel;
            }

            return parsedFile.Channels;
        }
        finally
        {
            IsBusy = false;
        }
    }

    protected bool IsWaterLevelDataAssistantVisible()
    {
        if (parsedFile == null)
        {
            return false;
        }

        // Only these model numbers can show the water level assistant, and only when a pressure
        // channel is logging: their pressure sensors read absolute pressure.
        var waterLevelLoggerIds = new short[] { 10241, 9241, 2314, 2315, 2318, 266, 267, 270, 2346, 2347, 2348, 298, 299, 300, 9242 };
        if (!parsedFile.Device.Properties.ModelNumber.Value.IsEqualsToAny(waterLevelLoggerIds))
        {
            return false;
        }

        // At least one absolute-pressure channel must have logging enabled.
        return parsedFile.Device.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.AbsolutePressure && x.Value.IsLoggingEnabled);
    }

    /// <summary>
    /// True only for models 10241 or 2345 that log both a dissolved-oxygen channel, of either type,
    /// and a temperature channel.
    /// </summary>
    protected bool IsPSCDataAssistantVisible()
    {
        if (parsedFile == null)
        {
            return false;
        }

        return parsedFile.Device.Properties.ModelNumber.Value.IsEqualsToAny(new short[] { 10241, 2345 }) && HasTempAndDOChannels(parsedFile.Device.Properties.Channels);
    }

    private bool HasTempAndDOChannels(List<IDeviceProperty<IChannel>> channels)
    {
        // Each Any requires its own channel to be logging. A DO channel and a temperature channel
        // must both exist.
        return channels.Any(x => x.Value.SensorSpec.SensorType is SensorType.DissolvedOxygen or SensorType.DOFreshwater && x.Value.IsLoggingEnabled) && channels.Any(y => y.Value.SensorSpec.SensorType == SensorType.Temperature && y.Value.IsLoggingEnabled);
    }

    /// <summary>
    /// Desktop only, since Android and iOS return false. The model must require EEPROM data for
    /// conductivity, and at least one conductivity-type channel must be logging.
    /// </summary>
    protected bool IsConductivityAssistantVisible()
    {
        if (parsedFile == null)
        {
            return false;
        }

        if (DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.iOS)
        {
            return false;
        }

        if (UtilityMethods.RequiresEEPromDataForConductivity(parsedFile.Device.Properties.ModelNumber.Value))
        {
            return parsedFile.Device.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType is SensorType.ConductivityIon or SensorType.Conductivity or SensorType.LowRangeConductivity or SensorType.HighRangeConductivity && x.Value.IsLoggingEnabled);
        }

        return false;
    }

    /// <summary>
    /// Desktop only. Applies to models 4359 and 4391 only, and needs a logging channel configured
    /// with sensor id 168.
    /// </summary>
    protected bool IsKwhAndPulseScalingAssistantVisible()
    {
        if (parsedFile == null)
        {
            return false;
        }

        if (DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.iOS)
        {
            return false;
        }

        var eicDeviceIds = new short[] { 4359, 4391 };
        if (parsedFile.Device.Properties.ModelNumber.Value.IsEqualsToAny(eicDeviceIds))
        {
            return parsedFile.Device.Properties.Channels.Any(x => (x.Value.ConfiguredSensorId == 168) && x.Value.IsLoggingEnabled);
        }

        return false;
    }

    /// <summary>
    /// With no chart points at all, the zone id itself is returned, so the axis shows the id.
    /// Otherwise the range comes from the first non-empty series only. The parameter hides the
    /// field of the same name.
    /// </summary>
    protected string GetTimezoneAbbrivationsForChart(string selectedTimeZone)
    {
        if (!HOBODataViewModel.ChartDataSource.Any(s => s.ChartDataPoint.Any()))
        {
            return selectedTimeZone;
        }

        var minDateTimeUTC = HOBODataViewModel.ChartDataSource.FirstOrDefault(x => x.ChartDataPoint.Count > 0)?.ChartDataPoint.Min(y => y.Time) ?? DateTime.MinValue;
        var maxDateTimeUTC = HOBODataViewModel.ChartDataSource.FirstOrDefault(x => x.ChartDataPoint.Count > 0)?.ChartDataPoint.Max(y => y.Time) ?? DateTime.MaxValue;
        return NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimezoneAbbrivationForDateRange(minDateTimeUTC, maxDateTimeUTC, selectedTimeZone);
    }

    /// <summary>
    /// Changes the shared _exportDialog and republishes it. Failed, and any status not listed,
    /// republish the previous text unchanged. The indeterminate states keep the last percentage
    /// that was set.
    /// </summary>
    protected void ExportStatus_Handler(ExportStatusMessage obj)
    {
        ApplicationLogger._LogInfo(this, $"Export File Status: {obj.Percentage} {obj.ExportStatus}", nameof(ExportStatus_Handler));
        _exportDialog.ID = _exportDialogID;
        switch (obj.ExportStatus)
        {
            case ExportStatus.INITIALISING:
            {
                _exportDialog.Description = AppResources.MessageInitialisingExporter + "\n" + AppResources.MessageTapToCancel;
                _exportDialog.IsInderminate = true;
                break;
            }
            case ExportStatus.FORMATING:
            {
                _exportDialog.Description = $"{AppResources.MessageFormattingColumn} {obj.CurrentChannel}\n{AppResources.MessageTapToCancel}";
                _exportDialog.IsInderminate = false;
                _exportDialog.Percentage = obj.Percentage;
                break;
            }
            case ExportStatus.WRITING_COLUMN:
                {
                    _exportDialog.Description = $"{AppResources.MessageWritingColumn} {obj.CurrentChannel}\n{AppResources.MessageTapToCancel}";
                    _exportDialog.IsInderminate = false;
                    _exportDialog.Percentage = obj.Percentage;
                    break;
                }
            case ExportStatus.WRITING_ROW:
            {
                _exportDialog.Description = $"{AppResources.MessageWritingRow} {obj.CurrentChannel}\n{AppResources.MessageTapToCancel}";
                _exportDialog.IsInderminate = false;
                _exportDialog.Percentage = obj.Percentage;
                break;
            }
            case ExportStatus.COMPLETED:
            {
                _exportDialog.Description = AppResources.MessageSavingFile + "\n" + AppResources.MessageTapToCancel;
                _exportDialog.IsInderminate = true;
                break;
            }
            case ExportStatus.Failed:
            {
                break;
            }
        }

        GalraLio.AppMessenger.Publish(_exportDialog);
    }

    /// <summary>
    /// With null channels, it shows the support error and returns false without setting the path.
    /// ExportChannels is then null, so later exports produce nothing. When no channel has a known
    /// sensor type and readings, it shows the empty-file message and returns false, but it still
    /// marks the file opened and sets ExportFilePath.
    /// </summary>
    protected async Task<bool> ProcessParsedData(List<IParsedChannel> exportedChannels)
    {
        ExportChannels = exportedChannels;
        bool shouldShowExportSuccessMsg = true;
        if (ExportChannels == null)
        {
            await NavigationService.HideDialog();
            await DialogService.ShowMessage(AppResources.TitleError, AppResources.MessageErrorContactSupport, "", AppResources.ButtonOK, firstButtonAction: null, TextAlignment.Center);
            shouldShowExportSuccessMsg = false;
            return shouldShowExportSuccessMsg;
        }

        if (!exportedChannels.Any(c => c.SensorType != SensorType.Unknown && c.Readings.Count() > 0))
        {
            await NavigationService.HideDialog();
            await DialogService.ShowMessage(AppResources.TitleEmptyHOBOFile, AppResources.MessageEmptyHOBOFile, "", AppResources.ButtonOK, firstButtonAction: null, TextAlignment.Center);
            shouldShowExportSuccessMsg = false;
        }

        HOBODataViewModel.IsPrimaryAxisVisible = true;
        // Setting a non-empty path is what allows ExportDataFile to format data.
        ExportFilePath = _currentParsedFileName;
        IsHoboFileOpened = true;
        GenerateReferenceWaterLevelList();
        return shouldShowExportSuccessMsg;
    }

    /// <summary>
    /// Skipped for MBus loggers, Rx manager devices, and files with no channel whose SID is 42. The
    /// list is filled on a background task with one option per reading from the first SID 42
    /// channel.
    /// </summary>
    private void GenerateReferenceWaterLevelList()
    {
        if (UtilityMethods.IsMBusLogger(parsedFile.Device) || !ExportChannels.Any(c => c.SID == 42) || UtilityMethods.IsRxManagerDevice(parsedFile.Device.Properties.ModelNumber.Value))
        {
            return;
        }

        Task.Run(() =>
        {
            _referenceWaterLevelList.Clear();
            DateTime startTime = parsedFile.Device.Properties.StartTime.Value;
            int refTime = parsedFile.Device.Properties.ReferenceTime.Value;
            // The reference date is StartTime plus ReferenceTime seconds, converted as UTC into
            // the selected zone. With ReferenceTime 3600, the reading whose time equals start plus
            // one hour in that zone is shown checked.
            DateTime refDate = startTime.AddSeconds(refTime);
            var selectedTZInfo = NorsaFen.Current.GetInstance<ITimeZoneService>().GetTimeZoneInfoById(SelectedTimeZone);
            refDate = refDate.ConvertFromUTCDateToPreferredTimeZone(selectedTZInfo.Id);
            var sdiChannelValues = ExportChannels.First(c => c.SID == 42);
            foreach (var reading in sdiChannelValues.Readings)
            {
                _referenceWaterLevelList.Add(new OptionItem()
                {
                    Option = $"{reading.Time.ToString("MM/dd/yyyy HH:mm:ss")} {selectedTZInfo.StandardName} [{reading.Value.ToString(LorraVex.Utilities.Units.Pressure.DisplayPattern)} {sdiChannelValues.AssociatedChannel.DisplayPattern(LorraVex.Common.MeasurementSystem.SI)}]",
                    Value = reading,
                    IsExclusive = true,
                    IsCheckVisible = refDate.Equals(reading.Time)
                });
            }
        });
    }

    /// <summary>
    /// Sets the selected file, then runs one report type. For XLSX and CSV it shows the dialog,
    /// parses, and exports only if ProcessParsedData returned true; otherwise that method has
    /// already closed the dialog. Every other type runs the HOBO command. ExportResetMessage is
    /// published afterwards, and exceptions are logged.
    /// </summary>
    protected async Task ExportDefault(FileData currentSelectedFileData, ReportType defaultReportType = ReportType.XLSX)
    {
        try
        {
            CurrentSelectedFileData = currentSelectedFileData;
            switch (defaultReportType)
            {
                case ReportType.XLSX:
                {
                    var cancellationTokenSource = await ShowExportDialog(AppResources.MessageExportingToXLSX);
                    if(await ParseCurrentSelectedFile())
                    {
                        await ExportHOBOFileToXlsx(currentSelectedFileData, cancellationTokenSource);
                    }

                    break;
                }
                case ReportType.CSV:
                {
                    var cancellationTokenSource = await ShowExportDialog(AppResources.MessageExportingToCSV);
                    if (await ParseCurrentSelectedFile())
                    {
                        await ExportHOBOFileToCsv(currentSelectedFileData, cancellationTokenSource);
                    }
                    break;
                }
                default:
                {
                    // The argument is not null, so the command skips the copy and shares the
                    // stored file name.
                    ExportHOBOFileCommand.Execute(currentSelectedFileData);
                    break;
                }
            }

            GalraLio.AppMessenger.Publish(new ExportResetMessage());
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, ex.ToString(), "", nameof(ExportDefault));
        }
    }

    /// <summary>
    /// A parse exception is logged and leaves the channels null. ProcessParsedData then shows the
    /// support error and returns false, so no export follows.
    /// </summary>
    private async Task<bool> ParseCurrentSelectedFile()
    {
        _currentParsedFileName = CurrentSelectedFileData.FileName;
        _currentParsedFileArray = new()
        {
            Bytes = CurrentSelectedFileData.DataArray,
            SelectedUnits = Preferences.Units,
        };
        List<IParsedChannel> exportedChannels = null;
        try
        {
            exportedChannels = await ParseData(_currentParsedFileName, _currentParsedFileArray.Bytes);
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this, $"Exception when Doing ExportDefault. {ex}", "", "ParseCurrentSelectedFile");
        }

        return await ProcessParsedData(exportedChannels);
    }

}
