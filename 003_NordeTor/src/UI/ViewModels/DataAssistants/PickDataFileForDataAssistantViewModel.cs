/*
 * Lets the user pick a data file for a data assistant, either from the app's list of files or as
 * an external CSV, and reports accepted readings through PickedFileSelected. List files are read
 * as bytes, parsed as HOBO files, timezone-shifted and checked against the policy's date bounds.
 * External CSVs are split into lines and passed to a CSV-parsing popup, whose CSVFileParsed event
 * comes back into Vm_CSVFileParsed. Init must run before any command, because every path reads
 * _pickFilePolicy. When a file has several barometric channels, _parsedFile and _pickedFileName
 * are kept until SelectedChannel triggers ChannelSelectedForDataAssistant, which finishes the pick
 * and clears them.
 */
using CommunityToolkit.Mvvm.Input;
using LightInject;
using Microsoft.Maui;
using Microsoft.Maui.Devices;

using Microsoft.Maui.Storage;
using NordeTor.BL.Interfaces;

using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;

using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Common;
using LorraVex.Common.HOBO;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.DataAssistants;

public class PickDataFileForDataAssistantViewModel : BaseViewModel
{
    #region Events
    /// <summary>
    /// Raised with the whole reading list of an accepted file, plus its name and a FileType that
    /// depends on the assistant type; each path raises it only after at least one reading falls
    /// inside DateBounds.
    /// </summary>
    public event EventHandler<PickedFileEventArgs> PickedFileSelected;

    #endregion

    #region Fields

    private readonly IFileService _fileService;
    private ObservableCollection<IOptionItem> _files;
    private bool _isMultiDataAvailable;
    private ObservableCollection<IOptionItem> _channelSources;
    private IOptionItem _selectedChannel;
    private PickFilePolicy _pickFilePolicy;
    /// <summary>
    /// Holds the parsed HOBO file from CheckIfValidFileSelected until a channel is chosen. It is
    /// reset to null after each pick, whether it succeeds or fails.
    /// </summary>
    private IHOBOParsedFile _parsedFile;
    private string _pickedFileName;

    #endregion

    #region Properties
    public ObservableCollection<IOptionItem> Files
    {
        get => _files;
        set => SetProperty(ref _files, value);
    }

    public bool IsMultiDataAvailable
    {
        get => _isMultiDataAvailable;
        set => SetProperty(ref _isMultiDataAvailable, value);
    }

    public ObservableCollection<IOptionItem> ChannelSources
    {
        get => _channelSources;
        set => SetProperty(ref _channelSources, value);
    }

    public IOptionItem SelectedChannel
    {
        get => _selectedChannel;
        set
        {
            // The setter calls ChannelSelectedForDataAssistant after every set, even when the
            // value is unchanged, because the result of SetProperty is ignored; null and the
            // placeholder option return early there.
            SetProperty(ref _selectedChannel, value);
            ChannelSelectedForDataAssistant();
        }
    }


    /// <summary>
    /// Looked up again on every access from the DataFilePickerViewModel that the container returns,
    /// so it reflects whatever that view model's FileInfoList holds at the time.
    /// </summary>
    private List<BL.Models.FileData> _fileInfoData
    {
        get =>
        Bootstrapper.Container.GetInstance<DataFilePickerViewModel>().FileInfoList;
    }

    #endregion

    #region Commands
    public ICommand CancelCommand
    {
        get; private set;
    }

    public AsyncRelayCommand SelectExternalFileCommand
    {
        get;
        private set;
    }

    public AsyncRelayCommand<FilesModel> DataFileSelectedCommand
    {
        get;
        private set;
    }


    #endregion

    #region Constructor

    public PickDataFileForDataAssistantViewModel(IFileService fileService)
    {

        CancelCommand = new NordeTor.UI.Utilities.Command(HandleCancelClicked);
        // The canExecute lambdas read SelectExternalFileCommand when they run, not at
        // construction, so the property is already assigned by then; list picks are disabled while
        // an external pick is running.
        SelectExternalFileCommand = new AsyncRelayCommand(SelectExternalFileClicked, () => !SelectExternalFileCommand.IsRunning);
        DataFileSelectedCommand = new AsyncRelayCommand<FilesModel>(HandleDataFileSelectedClicked,
            s => !SelectExternalFileCommand.IsRunning);
        _fileService = fileService;
    }

    #endregion

    #region Public Methods

    public void Init(PickFilePolicy policy)
    {
        // Copies the picker's Files into a new collection, so removing the base file below does
        // not change the picker's own list.
        Files = new ObservableCollection<IOptionItem>(Bootstrapper.Container.GetInstance<DataFilePickerViewModel>().Files);
        _pickedFileName = string.Empty;
        _parsedFile = null;
        IsMultiDataAvailable = false;
        // This set runs ChannelSelectedForDataAssistant, which returns at once on null, so it is
        // harmless even before _pickFilePolicy is assigned.
        SelectedChannel = null;
        _pickFilePolicy = policy;
        // First throws if no option's text equals policy.BaseFileName, so the base file must be in
        // the picker's list; removing it keeps the base file from being offered against itself.
        Files.Remove(Files.First(x => x.Option == policy.BaseFileName));
    }

    #endregion

    #region Private Methods

    private async Task HandleDataFileSelectedClicked(FilesModel obj)
    {
        try
        {
            await DialogService.ShowInderminate(AppResources.LabelCurrentProcessingFile, AppResources.MessageProcessingDataFile);
            // First throws when no name matches, so the null check below never sees null; the
            // catch then hides the dialog and shows the error.
            var pickedExternalFile = _fileInfoData.First(x => x.FileName.Equals(obj.Option));
            if (pickedExternalFile != null)
            {
                BL.Helpers.ApplicationLogger._LogInfo(this, $"Selected HOBO file {pickedExternalFile.FileName}", "HandleDataFileSelectedClicked");
                // obj.Value holds the file's path as passed to ReadFileAsync, while obj.Option is
                // the display name matched against FileInfoList above.
                pickedExternalFile.DataArray = await _fileService.ReadFileAsync(obj.Value.ToString());
                _pickedFileName = pickedExternalFile.FileName;


                var (IsValid, dataToreturn) = await CheckIfValidFileSelected(pickedExternalFile.DataArray, pickedExternalFile.FileName);

                // A null result means several barometric channels were found and the channel list
                // is now shown. The dialog and the kept state are left for
                // ChannelSelectedForDataAssistant to finish.
                if (IsValid == null)
                {
                    return;
                }
                else if ((bool)IsValid)
                {
                    // For example, DOPctSatAssistantForSalinity maps to FileType.Salinity, and any
                    // type not listed maps to FileType.Default.
                    var fileType = _pickFilePolicy.AssistantType switch
                    {
                        DataAssistantType.WaterLevelAssistant => FileType.Baro,
                        DataAssistantType.DOPctSatAssistantForBaro => FileType.Baro,
                        DataAssistantType.DOPctSatAssistantForSalinity => FileType.Salinity,
                        DataAssistantType.DOPctSatAssistantForSpecificConductance => FileType.SpecificConductance,
                        _ => FileType.Default,
                    };
                    PickedFileSelected?.Invoke(this, new PickedFileEventArgs(dataToreturn, _pickedFileName, fileType));
                    _parsedFile = null;
                    _pickedFileName = string.Empty;
                    await DialogService.HideAll();
                }
                else
                {
                    _parsedFile = null;
                    _pickedFileName = string.Empty;

                    await DialogService.Hide();
                    await ShowWrongFileSelectedError();
                }
            }

        }
        catch (Exception exe)
        {
            BL.Helpers.ApplicationLogger._LogError(this, $"Exception in HandleDataFileSelectedClicked: {exe}");
            _parsedFile = null;
            _pickedFileName = string.Empty;
            await DialogService.Hide();
            await ShowWrongFileSelectedError();
        }


    }

    private async Task SelectExternalFileClicked()
    {

        // Limits the system picker to CSV types per platform: MIME types on Android, a type
        // identifier on iOS and MacCatalyst, and the extension on WinUI.
        var customFileType = new FilePickerFileType(
    new Dictionary<DevicePlatform, IEnumerable<string>>
    {
                        { DevicePlatform.Android, new[] { "text/csv", "text/comma-separated-values", "application/csv" } },
                        { DevicePlatform.iOS, new[] { "public.comma-separated-values-text" } },
                        { DevicePlatform.MacCatalyst, new[] { "public.comma-separated-values-text" } },
                        { DevicePlatform.WinUI, new[] { ".csv" } }
    });
 
        var pickedFileData = await FilePicker.PickAsync(new PickOptions
        {
            FileTypes = customFileType,
            PickerTitle = AppResources.FilePickerTitleDataAssistant
        });


        // A null result means the picker returned no file, so nothing is shown.
        if (pickedFileData == null)
        {
            return;
        }

        BL.Helpers.ApplicationLogger._LogInfo(this, $"Selected external file {pickedFileData.FileName}", "SelectExternalFileClicked");
        // This is a substring test, not an extension test, so a name such as data.csv.txt passes.
        if (!pickedFileData.FileName.Contains(".csv", StringComparison.InvariantCultureIgnoreCase))
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                await NavigationService.HideDialog();
            }
            await ShowWrongCSVFileSelectedError();
            return;
        }

        var allLines = Array.Empty<string>();
        try
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                await NavigationService.HideDialog();
            }
            await DialogService.ShowInderminate(AppResources.LabelCurrentProcessingFile, AppResources.MessageProcessingDataFile);
            await Task.Yield();
            using var pickedFileStream = await pickedFileData.OpenReadAsync();
            // The whole stream is read to a string on a thread-pool thread; pickedFileStream stays
            // open until this method's scope ends.
            var text = await Task.Run(() =>
            {
                using var sr = new StreamReader(pickedFileStream);
                return sr.ReadToEnd();

            });
            // Splitting on both CR and LF and dropping empty entries handles either line ending.
            // For example, "a\r\n\r\nb" becomes ["a","b"], so blank lines never reach the parser.
            allLines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                await NavigationService.HideDialog();
            }
        }
        catch (Exception exe)
        {
            BL.Helpers.ApplicationLogger._LogError(this, $"Error while reading CSV in SelectExternalFileClicked", exe.ToString());
            await DialogService.Hide();
            await ShowWrongCSVFileSelectedError();
            return;
        }
        finally
        {
            // Runs on success too, so the processing dialog is closed before navigating; on
            // failure Hide is called here and in the catch.
            await DialogService.Hide();
        }

        var csvFileParsingVM = Bootstrapper.Container.GetInstance<ParseCSVFileForDataAssistantViewModel>();
        // Removing the handler before adding it keeps exactly one subscription, even when the same
        // popup view model is returned for repeated picks.
        csvFileParsingVM.CSVFileParsed -= Vm_CSVFileParsed;
        csvFileParsingVM.CSVFileParsed += Vm_CSVFileParsed;
        await NavigationService.NavigateToAsync<ParseCSVFileForDataAssistantViewModel>(new ImportCSVFileInfo(allLines, pickedFileData.FileName, GetCSVImportType()),
            NordeTor.UI.Services.NavigationService.DisplayType.Popup);
    }

    /// <summary>
    /// CSV readings are checked against the date bounds directly, with no timezone conversion,
    /// unlike the HOBO path.
    /// </summary>
    private async void Vm_CSVFileParsed(object sender, PickedFileEventArgs e)
    {
        var (IsValid, dataToreturn) = CheckIfValidDataAvailable(e.PickedData);
        if (IsValid != null && (bool)IsValid)
        {
            var fileType = _pickFilePolicy.AssistantType switch
            {
                DataAssistantType.WaterLevelAssistant => FileType.Baro,
                DataAssistantType.DOPctSatAssistantForBaro => FileType.Baro,
                DataAssistantType.DOPctSatAssistantForSalinity => FileType.Salinity,
                DataAssistantType.DOPctSatAssistantForSpecificConductance => FileType.SpecificConductance,
                _ => FileType.Default,
            };
            PickedFileSelected?.Invoke(this, new PickedFileEventArgs(dataToreturn, e.FileName, fileType));
            await DialogService.HideAll();
        }
        else
        {
            await DialogService.Hide();
            await ShowWrongCSVFileSelectedError();
        }

    }

    private async Task ShowWrongFileSelectedError()
    {
        // The chosen resource is formatted with {0} as the start and {1} as the end of DateBounds;
        // the default case gives an empty format, so the body is empty.
        var wrongFileBody = _pickFilePolicy.AssistantType switch
        {
            DataAssistantType.WaterLevelAssistant => AppResources.DataFileInfoDescription,
            DataAssistantType.DOPctSatAssistantForBaro => AppResources.DataFileInfoDescription,
            DataAssistantType.DOPctSatAssistantForSalinity => AppResources.SalinityFilePickInfoDescription,
            DataAssistantType.DOPctSatAssistantForSpecificConductance => AppResources.SpecificConductanceFilePickInfoDescription,
            _ => string.Empty
        };

        // In this custom format "/" and ":" are culture separators, so the printed bounds follow
        // the current culture's separators.
        var body = string.Format(wrongFileBody
            , _pickFilePolicy.DateBounds.Item1.ToString("MM/dd/yyyy HH:mm:ss")
            , _pickFilePolicy.DateBounds.Item2.ToString("MM/dd/yyyy HH:mm:ss"));

        await DialogService.ShowMessage(
                AppResources.TitlePickDataFile,
                AppResources.DataFileErrorMessage,
                body, AppResources.ButtonNameOk);
    }

    private async Task ShowWrongCSVFileSelectedError()
    {
        var body = string.Format(AppResources.CSVDataFileInfoDescription,
                _pickFilePolicy.DateBounds.Item1.ToString("MM/dd/yyyy HH:mm:ss"),
                _pickFilePolicy.DateBounds.Item2.ToString("MM/dd/yyyy HH:mm:ss"));

        await DialogService.ShowMessage(
                AppResources.TitlePickDataFile,
                AppResources.DataFileErrorMessage,
                body, AppResources.ButtonNameOk);
    }


    /// <summary>
    /// IsMultiDataAvailable is reset here so the channel list is hidden again on cancel.
    /// </summary>
    private void HandleCancelClicked(object obj)
    {
        IsMultiDataAvailable = false;
        DialogService.Hide();
    }

    /// <summary>
    /// Returns a three-way result: true with the readings when valid, false when not, and null when
    /// the user must first pick one of several barometric channels. The parse result is kept in
    /// _parsedFile for that later choice.
    /// </summary>
    private async Task<Tuple<bool?, IList<IReading>>> CheckIfValidFileSelected(byte[] dataArray,string fileName)
    {

        BL.Helpers.ApplicationLogger._LogInfo(this, "Started parsing the picked hobo file", "CheckIfValidFileSelected");
        var parser = HOBOParserFactory.CreateParser(dataArray, fileName);
        _parsedFile = await Task.Run(() => parser.ParseData(dataArray, MeasurementSystem.SI, null, fileName));
        BL.Helpers.ApplicationLogger._LogInfo(this, "Finished parsing the picked hobo file", "CheckIfValidFileSelected");
        SensorType sensorType = GetSensorType();

        if (_parsedFile != null)
        {
            // When several Normal channels match the sensor type, GetTheValidReadings uses the
            // first one.
            if (_parsedFile.Channels.Exists(x => x.SensorType == sensorType
                    && x.DataCatagory == ChannelDataCategory.Normal))
            {
                return GetTheValidReadings(_parsedFile, sensorType);
            }
            else if (sensorType == SensorType.WaterTemperature)
            {

                var baroChannels = _parsedFile.Channels.Where(x => x.SensorType == SensorType.BarometricPressure
                    && x.DataCatagory == ChannelDataCategory.Normal);
                if (baroChannels.Count() == 1)
                {
                    return GetTheValidReadings(_parsedFile, SensorType.BarometricPressure);
                }
                else if (baroChannels.Count() > 1)
                {
                    // The first entry is a placeholder with Value 0. Selecting it returns early in
                    // ChannelSelectedForDataAssistant, which compares the option text against this
                    // label. Each real entry stores the channel's Ordinal as its Value.
                    List<IOptionItem> options = [new OptionItem() { Option = AppResources.SelectBaroDataSourceLabel, OptionKey = AppResources.SelectBaroDataSourceLabel, Value = 0 }];
                    foreach (var item in baroChannels)
                    {

                        var channelName = UtilityMethods.GetChannelAsName(_parsedFile.Device, item, false, false, false, false);
                        options.Add(new OptionItem() { Option = channelName, OptionKey = channelName, Value = item.Ordinal });
                    }
                    IsMultiDataAvailable = true;
                    ChannelSources = new ObservableCollection<IOptionItem>(options);
                    // Setting this runs ChannelSelectedForDataAssistant, which returns on the
                    // placeholder, so nothing happens until the user chooses a real channel.
                    SelectedChannel = options.First();
                    return new Tuple<bool?, IList<IReading>>(null, null);
                }

            }
        }
        return new Tuple<bool?, IList<IReading>>(false, null);

    }

    private void ChannelSelectedForDataAssistant()
    {
        //if selecting the baro type and value is 0 means not valid file option selected
        if (SelectedChannel == null || SelectedChannel.Option == AppResources.SelectBaroDataSourceLabel)
        {
            return;
        }
        // The work is scheduled but not awaited, so IsMultiDataAvailable is cleared below before
        // it finishes. SelectedChannel is read when the task runs, and First throws inside the
        // task if no Normal channel has that Ordinal.
        Task.Run(async () =>
        {
            var readings = _parsedFile.Channels.First(x => Convert.ToInt32(x.Ordinal) == Convert.ToInt32(SelectedChannel.Value)
                                                            && x.DataCatagory == ChannelDataCategory.Normal)
                            .Readings;

            var (IsValid, dataToreturn) = GetTheValidReadings(_parsedFile, readings);

            if (IsValid != null && (bool)IsValid)
            {
                // Unlike the other mappings, every assistant type other than water level and DO
                // baro gets SpecificConductance here; this path is reached only after the
                // barometric fallback.
                var fileType =
                    _pickFilePolicy.AssistantType == DataAssistantType.WaterLevelAssistant
                    || _pickFilePolicy.AssistantType == DataAssistantType.DOPctSatAssistantForBaro
                    ? FileType.Baro : FileType.SpecificConductance;
                PickedFileSelected?.Invoke(this, new PickedFileEventArgs(dataToreturn, _pickedFileName, fileType));
                await DialogService.Hide();
            }
            else
            {
                await DialogService.Hide();
                await ShowWrongFileSelectedError();
            }
            // State is cleared on both outcomes, so a second choice from the same list has no
            // parsed file to use.
            _parsedFile = null;
            _pickedFileName = string.Empty;

        });
        IsMultiDataAvailable = false;
    }



    private Tuple<bool?, IList<IReading>> GetTheValidReadings(IHOBOParsedFile parsedata, SensorType sensorType)
    {
        // First throws when no Normal channel has this sensor type; the callers only pass a type
        // they have already found.
        var readings = parsedata.Channels.First(x => x.SensorType == sensorType
                                                    && x.DataCatagory == ChannelDataCategory.Normal)
                                    .Readings;
        return GetTheValidReadings(parsedata, readings);
    }

    /// <summary>
    /// Shifts each reading's Time in place from the device's start timezone, read from the
    /// "StartTZString" property, to the timezone selected in HOBOFileViewerViewModel. The parsed
    /// readings themselves change, and the bounds check runs on the shifted times.
    /// </summary>
    private Tuple<bool?, IList<IReading>> GetTheValidReadings(IHOBOParsedFile parsedata, ObservableCollection<IReading> readings)
    {
        var timezoneService = NorsaFen.Current.GetInstance<ITimeZoneService>();
        var receiverTimeZone = timezoneService.GetTimeZoneInfoById(Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>().SelectedTimeZone);
        var senderTimeZone = timezoneService.GetTimeZoneInfoById((parsedata.Device.Properties["StartTZString"] as IDeviceProperty<string>).Value);
        // When readings timezone is different from user selected time zone
        // we need to convert readings timezone to user selected timezone
        if (!receiverTimeZone.Equals(senderTimeZone) && readings != null)
        {
            foreach (Reading item in readings)
            {
                item.Time = TimeZoneInfo.ConvertTime(item.Time, senderTimeZone, receiverTimeZone);
            }
        }
        return CheckIfValidDataAvailable(readings);
    }

    /// <summary>
    /// The check is inclusive, and on success the whole list is returned, not only the readings
    /// inside the bounds. For example, with bounds 10:00–12:00, readings at 09:00 and 11:00 pass,
    /// and both are returned.
    /// </summary>
    private Tuple<bool?, IList<IReading>> CheckIfValidDataAvailable(IList<IReading> readings)
        => readings != null && readings.Any(x => x.Time >= _pickFilePolicy.DateBounds.Item1 && x.Time <= _pickFilePolicy.DateBounds.Item2) ?
                new Tuple<bool?, IList<IReading>>(true, readings) :
                new Tuple<bool?, IList<IReading>>(false, null);

    /// <summary>
    /// Picks the HOBO channel type to look for: water temperature for water level and DO baro,
    /// salinity, specific conductivity, and Temperature for any other type.
    /// </summary>
    private SensorType GetSensorType() => _pickFilePolicy.AssistantType switch
    {
        DataAssistantType.WaterLevelAssistant => SensorType.WaterTemperature,
        DataAssistantType.DOPctSatAssistantForBaro => SensorType.WaterTemperature,
        DataAssistantType.DOPctSatAssistantForSalinity => SensorType.Salinity,
        DataAssistantType.DOPctSatAssistantForSpecificConductance => SensorType.SpecificConductivity,
        _ => SensorType.Temperature,
    };

    /// <summary>
    /// The series that a CSV gives the assistant, as the CSV import's unit map names them: the
    /// barometric pressure for water level and DO baro, salinity, or conductance.
    /// </summary>
    private SensorType GetCSVImportType() => _pickFilePolicy.AssistantType switch
    {
        DataAssistantType.DOPctSatAssistantForSalinity => SensorType.Salinity,
        DataAssistantType.DOPctSatAssistantForSpecificConductance => SensorType.Conductivity,
        _ => SensorType.Pressure,
    };

    #endregion
}

#region Other Classes

/// <summary>
/// Carries an accepted pick from either the HOBO or the CSV path; FileType defaults to Default when
/// not given.
/// </summary>
public class PickedFileEventArgs : EventArgs
{
    public IList<IReading> PickedData { get; set; }
    public string FileName { get; set; }
    public FileType FileType { get; set; }

    public PickedFileEventArgs(IList<IReading> parsedData, string filename, FileType fileType = FileType.Default)
    {
        PickedData = parsedData;
        FileName = filename;
        FileType = fileType;
    }
}

/// <summary>
/// Item1 and Item2 of DateBounds are the inclusive start and end that readings are checked against
/// and that the error messages print. BaseFileName must match an entry in the picker's list, or
/// Init throws.
/// </summary>
public class PickFilePolicy

{
    public DataAssistantType AssistantType { get; private set; }
    public Tuple<DateTime, DateTime> DateBounds { get; private set; }
    public string BaseFileName { get; private set; }

    public PickFilePolicy(string baseFileName, DataAssistantType assistantType, Tuple<DateTime, DateTime> dateBounds)
    {
        BaseFileName = baseFileName;
        AssistantType = assistantType;
        DateBounds = dateBounds;
    }
}

#endregion
