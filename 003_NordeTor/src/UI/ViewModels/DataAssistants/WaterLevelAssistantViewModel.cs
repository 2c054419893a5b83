using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics.Text;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.DataAssistants;

/// <summary>
/// ViewModel for the water level calculation assistant, handling water density configuration,
/// reference water level settings, and HOBO file processing.
/// </summary>
public class WaterLevelAssistantViewModel : DataAssistantViewModel
{
    #region Fields

    private ObservableCollection<IOptionItem> _waterDensities;
    private bool _isBusy;
    private bool _isManualWaterDensity;
    private string _waterDensityValue;
    private string _waterDensityUnit;
    private string _waterDensityError;
    private bool _shouldUseRefWaterLevel;
    private string _referenceWaterLevelValue;
    private string _waterLevelError;
    private string _referenceWaterLevelUnit;
    private List<IOptionItem> _refWaterLevelTime;
    private IOptionItem _selectedWaterLevelTime;
    private string _pickedDataFileName;
    private string _pickedFileError;
    private bool _shouldUseConstantBaroValue;
    private string _constantBaroPressureValue;
    private string _constBaroPressureError;
    private string _baroPressureUnit;

    private const string _waterDensityStringFormat = "{0:#.000} {1:S}";

    private readonly (string Type, float Density)[]? _waterLevelDensities;
    private readonly WaterDensity _densityUnit;
    private bool _isSIUint;

    private const float _minimumReferenceWaterLevelInM = -540f;

    private const float _maximumReferenceWaterLevelInM = 3600f;

    private const float _minimumReferenceWaterLevelInfeet = -1800f;

    private const float _maximumReferenceWaterLevelInFeet = 12000f;

    private const float _minimumWaterDensityInKgm = 500f;

    private const float _maximumWaterDensityInKgm = 1500f;

    private const float _minimumWaterDensityInFtlb = 30f;

    private const float _maximumWaterDensityInFtlb = 90f;

    private DateTime _fromDate;
    private DateTime _toDate;

    //the value is always be SI unit
    private float _actualWaterDensity;

    private float _actualRefWaterLevel;

    //the value is always be SI unit
    private float _actualConstBaroVal;

    #endregion Fields

    #region Properties

   /// <summary>
/// Gets the parsed HOBO file representing the base sensor data.
/// </summary>
    public IHOBOParsedFile BaseHOBOFile { get; private set; }

  /// <summary>
/// Gets the sensor selection information for the active data file.
/// </summary>
    public SensorSelectionInfo SensorSelectionInfo { get; private set; }

 /// <summary>
/// Gets the barometric pressure readings selected as the external barometric compensation source.
/// </summary>
    public IList<IReading> PickedBaroData { get; private set; }

   /// <summary>
/// Gets or sets the collection of selectable water density options.
/// </summary>
    public ObservableCollection<IOptionItem> WaterDensities
    {
        get => _waterDensities;
        set => SetProperty(ref _waterDensities, value);
    }

  /// <summary>
/// Gets or sets a value indicating whether an asynchronous load is in progress.
/// </summary>
    public bool IsBusy
    {
        get => _isBusy;
        set => SetProperty(ref _isBusy, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether a manual water density value has been entered.
    /// Setting this property to <c>true</c> also clears the check-mark indicator from all
    /// preset density options in the collection.
    /// </summary>
    public bool IsManualWaterDensity
    {
        get => _isManualWaterDensity;
        set
        {
            // Checks are cleared only when switching into manual mode. The UI thread is used
            // because WaterDensities is bound to the view.
            if (_isManualWaterDensity != value && value)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    foreach (var item in WaterDensities)
                    {
                        item.IsCheckVisible = false;
                    }
                });
            }

            SetProperty(ref _isManualWaterDensity, value);
        }
    }

  /// <summary>
/// Gets or sets the manually entered water density value as a string.
/// </summary>
    public string WaterDensityValue
    {
        get => _waterDensityValue;
        set => SetProperty(ref _waterDensityValue, value);
    }

   /// <summary>
/// Gets or sets the display text of the water density unit.
/// </summary>
    public string WaterDensityUnit
    {
        get => _waterDensityUnit;
        set => SetProperty(ref _waterDensityUnit, value);
    }

   /// <summary>
/// Gets or sets the validation error message displayed for the water density field.
/// </summary>
    public string WaterDensityError
    {
        get => _waterDensityError;
        set => SetProperty(ref _waterDensityError, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether a reference water level should be applied
    /// during the barometric compensation data assistance.
    /// </summary>
    public bool ShouldUseRefWaterLevel
    {
        get => _shouldUseRefWaterLevel;
        set
        {
            SetProperty(ref _shouldUseRefWaterLevel, value);
            // Revalidates so that toggling the reference level clears or shows its error right
            // away.
            Validate();
        }
    }

  /// <summary>
/// Gets or sets the manually entered reference water level value as a string.
/// </summary>
    public string ReferenceWaterLevelValue
    {
        get => _referenceWaterLevelValue;
        set => SetProperty(ref _referenceWaterLevelValue, value);
    }

   /// <summary>
/// Gets or sets the validation error message displayed for the reference water level field.
/// </summary>
    public string WaterLevelError
    {
        get => _waterLevelError;
        set => SetProperty(ref _waterLevelError, value);
    }

  /// <summary>
/// Gets or sets the display text of the reference water level unit.
/// </summary>
    public string ReferenceWaterLevelUnit
    {
        get => _referenceWaterLevelUnit;
        set => SetProperty(ref _referenceWaterLevelUnit, value);
    }

   /// <summary>
/// Gets or sets the list of selectable reference water level time options.
/// </summary>
    public List<IOptionItem> RefWaterLevelTimes
    {
        get => _refWaterLevelTime;
        set => SetProperty(ref _refWaterLevelTime, value);
    }

   /// <summary>
/// Gets or sets the currently selected reference water level time option.
/// </summary>
    public IOptionItem SelectedWaterLevelTime
    {
        get => _selectedWaterLevelTime;
        set => SetProperty(ref _selectedWaterLevelTime, value);
    }

   /// <summary>
/// Gets or sets the file name of the selected barometric data file for compensation.
/// </summary>
    public string PickedDataFileName
    {
        get => _pickedDataFileName;
        set => SetProperty(ref _pickedDataFileName, value);
    }

   /// <summary>
/// Gets or sets the validation error message displayed when no barometric data file is selected.
/// </summary>
    public string PickedFileError
    {
        get => _pickedFileError;
        set => SetProperty(ref _pickedFileError, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether a constant barometric pressure value should be
    /// applied instead of using a picked barometric data file.
    /// Setting this to <c>true</c> triggers the async reference-water-level time option
    /// generation for the selected sensor data.
    /// </summary>
    public bool ShouldUseConstantBaroValue
    {
        get => _shouldUseConstantBaroValue;
        set
        {
            SetProperty(ref _shouldUseConstantBaroValue, value);
            if (value)
            {
                // This runs off the calling thread after a short delay. With a constant value the
                // reference times come from the first pressure channel, not the one restricted to
                // the picked file's range.
                Task.Run(async () =>
                {
                    await Task.Delay(10);
                    GenerateRefWaterLevelTimes(BaseHOBOFile.Channels
                        .First(x => x.SensorType == SensorType.AbsolutePressure).Readings);
                });
            }

            // Revalidation happens after the flag is set, because Validate reads
            // ShouldUseConstantBaroValue.
            Validate();
        }
    }

  /// <summary>
/// Gets or sets the manually entered constant barometric pressure value as a string.
/// </summary>
    public string ConstantBaroPressureValue
    {
        get => _constantBaroPressureValue;
        set => SetProperty(ref _constantBaroPressureValue, value);
    }

   /// <summary>
/// Gets or sets the validation error message displayed for the constant barometric pressure field.
/// </summary>
    public string ConstBaroPressureError
    {
        get => _constBaroPressureError;
        set => SetProperty(ref _constBaroPressureError, value);
    }

   /// <summary>
/// Gets or sets the display text of the barometric pressure unit.
/// </summary>
    public string BaroPressureUnit
    {
        get => _baroPressureUnit;
        set => SetProperty(ref _baroPressureUnit, value);
    }

    /// <summary>
/// Gets the command invoked when the user cancels the data assistance dialog.
/// </summary>
    public ICommand CancelCommand { get; private set; }

  /// <summary>
/// Gets the command invoked when the user saves and applies the data assistance settings.
/// </summary>
    public ICommand SaveCommand { get; private set; }

  /// <summary>
/// Gets the command invoked when the user taps the pick file button to select a barometric data file.
/// </summary>
    public ICommand PickFileCommand { get; private set; }

  /// <summary>
/// Gets the command invoked when the water density preset selection changes.
/// </summary>
    public ICommand WaterDensityChangedCommand { get; private set; }

  /// <summary>
/// Gets the command invoked when the data file information control is tapped.
/// </summary>
    public ICommand DataFileInfoTappedCommand { get; private set; }

   /// <summary>
/// Raised when the data assistance is successfully applied to the underlying data.
/// </summary>
    public event EventHandler OnDataAssistantApplied;

    #endregion Properties

    #region Constructors

    /// <summary>
/// Initializes a new instance of <see cref="WaterLevelAssistantViewModel"/>,
/// configuring water density presets, commands, and unit-dependent defaults.
/// </summary>
    public WaterLevelAssistantViewModel()
    {
        // The unit system is read again in Init, since preferences can change between visits while
        // this instance is reused.
        _isSIUint = Preferences.Units == UnitSystem.SI;
        CancelCommand = new Command(HandleCancelClicked);
        SaveCommand = new Command(async obj => await HandleSaveClicked(obj));
        PickFileCommand = new AsyncCommand(HandlePickFileClicked);
        WaterDensityChangedCommand = new Command(WaterDensityChanged);
        DataFileInfoTappedCommand = new AsyncCommand(HandleDataFileInfoTapped);
        // The first preset has density 0, which marks temperature-based density. It is left out of
        // the options when no temperature channel has readings.
        _waterLevelDensities = new[]
        {
            (AppResources.LabelFreshWaterAdjustedForTemp, 0f),
            (AppResources.LabelFreshWater, 1000f),
            (AppResources.LabelSaltWater, 1025.005f),
            (AppResources.LabelBrackishWater, 1009.996f)
        };
        _densityUnit = (WaterDensity)Units.WaterDensity;
        ReferenceWaterLevelUnit = _isSIUint
            ? Units.WaterDepth.SIUnit
            : Units.WaterDepth.USUnit;
        WaterDensityUnit = _isSIUint
            ? _densityUnit.SIUnit
            : _densityUnit.USUnit;

        // Setting this through the property also runs Validate on fields that are still null,
        // which IsValidValue accepts.
        ShouldUseRefWaterLevel = true;
    }
    #endregion Constructors

    #region Methods

    private async Task HandleDataFileInfoTapped()
    {
        var fileInfoDes = string.Format(AppResources.DataFileInfoDescription, _fromDate.ToString("MM/dd/yyyy HH:mm:ss"),
            _toDate.ToString("MM/dd/yyyy HH:mm:ss"));
        await DialogService.ShowMessage(
            AppResources.BaroDataFileTitle, AppResources.DataFileInfoMessage,
            fileInfoDes, AppResources.ButtonNameOk);
    }

    /// <summary>
    /// Resets transient state (flags, files, density values) when the view disappears.
    /// Also untied the reference from VM's new instance each time on navigation
    /// </summary>
    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        RefWaterLevelTimes = null;
        // Going through the setter also runs Validate. Because the value is false, no
        // reference-time regeneration is started.
        ShouldUseConstantBaroValue = false;

        //Untie the reference only from this ViewModel. Not from static of ViewModel
        //For letting new instance of VM object can draw screen
        var vm = Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>();
        // The picker view model is resolved from the container, so the handler has to be removed
        // to stop a stale instance from receiving picks.
        vm.PickedFileSelected -= Vm_PickedFileSelected;
    }

    /// <summary>
    /// Prepares the assistant for the selected sensor of a parsed data file, resetting all
    /// inputs and building the water density and reference time options.
    /// </summary>
    /// <param name="parsedFileInfo">The selection describing the base file and sensor.</param>
    public void Init(SensorSelectionInfo parsedFileInfo)
    {
        _isSIUint = Preferences.Units == UnitSystem.SI;
        SensorSelectionInfo = parsedFileInfo;
        BaseHOBOFile = SensorSelectionInfo.HOBOParsedFile;
        var selectedReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
        PickedBaroData = null;
        // Throws if the selected channel has no readings. These bounds define the date window sent
        // to the file picker.
        _fromDate = selectedReadings.First().Time;
        _toDate = selectedReadings.Last().Time;
        PickedDataFileName = AppResources.LabelNoFileSelected;
        // The order matters: flags are reset before the value fields and before Validate runs
        // through the setters.
        IsManualWaterDensity = false;
        ShouldUseRefWaterLevel = true;
        ShouldUseConstantBaroValue = false;
        // ConstBaroPressureError isn't reset here. Validate clears it on the next run.
        WaterLevelError = WaterDensityError = PickedFileError = string.Empty;
        WaterDensityValue = "";
        ReferenceWaterLevelValue = "0.0";
        ConstantBaroPressureValue = "0.0";
        WaterDensities = new ObservableCollection<IOptionItem>();
        RefWaterLevelTimes = new List<IOptionItem>();
        GenerateWaterDensities();
        GenerateRefWaterLevelTimes(selectedReadings);
        ReferenceWaterLevelUnit = _isSIUint
            ? Units.WaterDepth.SIUnit
            : Units.WaterDepth.USUnit;
        WaterDensityUnit = _isSIUint
            ? _densityUnit.SIUnit
            : _densityUnit.USUnit;
        BaroPressureUnit = _isSIUint
            ? Units.Pressure.SIUnit
            : Units.Pressure.USUnit;
        ApplicationLogger._LogInfo(this,
            "Water level data assistant. Base file name " + SensorSelectionInfo.BaseFileName, "Init");
        RecordMixpanelEvent("HC_Water_Level_Data_Assistance", "Data File Viewer");
    }

    /// <summary>
    /// Validates the currently entered water density, reference water level, and constant
    /// barometric values against locale-specific range limits and required-field rules.
    /// </summary>
    /// <param name="isButtonClicked">
    /// <c>true</c> if validation is triggered by the Save button click, which enforces
    /// picked-file presence in addition to value-range rules.
    /// </param>
    /// <returns><c>true</c> if all validations pass; otherwise <c>false</c>.</returns>
    public bool Validate(bool isButtonClicked = false)
    {
        var hasErrors = false;
        WaterDensityError = WaterLevelError = PickedFileError = ConstBaroPressureError = string.Empty;
        // The checks form an else-if chain, so only the first failing rule shows. Format checks
        // come before range checks, and the picked-file check only runs on Save.
        if (!IsValidValue(WaterDensityValue))
        {
            hasErrors = true;
            WaterDensityError = AppResources.MessageInvalidWaterDensityValue;
        }
        else if (ShouldUseRefWaterLevel && !IsValidValue(ReferenceWaterLevelValue))
        {
            hasErrors = true;
            WaterLevelError = AppResources.MessageInvalidWaterLevelValue;
        }
        else if (ShouldUseConstantBaroValue && !IsValidValue(ConstantBaroPressureValue))
        {
            hasErrors = true;
            ConstBaroPressureError = AppResources.BaroPressureNumericOnlyValidation;
        }
        else if (IsManualWaterDensity && !IsWaterDensityValueValid())
        {
            var min = _isSIUint
                ? _minimumWaterDensityInKgm
                : _minimumWaterDensityInFtlb;
            var max = _isSIUint
                ? _maximumWaterDensityInKgm
                : _maximumWaterDensityInFtlb;
            hasErrors = true;
            WaterDensityError = string.Format(AppResources.ValueBetweenValidationMessage, min, max);
        }
        else if (ShouldUseRefWaterLevel && !IsReferenceWaterLevelValueValid())
        {
            var min = _isSIUint
                ? _minimumReferenceWaterLevelInM
                : _minimumReferenceWaterLevelInfeet;
            var max = _isSIUint
                ? _maximumReferenceWaterLevelInM
                : _maximumReferenceWaterLevelInFeet;
            hasErrors = true;
            WaterLevelError = string.Format(AppResources.ValueBetweenValidationMessage, min, max);
        }
        else if (ShouldUseConstantBaroValue && !IsConstantBaroValueValid())
        {
            // The allowed range is 40–110 kPa, converted to the US unit when that unit system is
            // active.
            float barometricPressureMinValue = _isSIUint ? 40 : (float)Units.Pressure.ToUS(40);
            float barometricPressureMaxValue = _isSIUint ? 110 : (float)Units.Pressure.ToUS(110);
            hasErrors = true;
            ConstBaroPressureError = string.Format(AppResources.ValueBetweenValidationMessage,
                barometricPressureMinValue, barometricPressureMaxValue);
        }
        else if (isButtonClicked && !ShouldUseConstantBaroValue && PickedBaroData == null)
        {
            hasErrors = true;
            PickedFileError = AppResources.ErrorSelectDataFile;
        }

        return !hasErrors;
    }

    /// <summary>
    /// Applies the configured barometric compensation and water level data assistance to the
    /// active HOBO file, computing water level readings from pressure readings using the
    /// supplied or picked barometric data, water density, and reference water level.
    /// </summary>
    /// <returns><c>true</c> if the data assistance was applied successfully; otherwise <c>false</c>.</returns>
    private bool ApplyDataAssistant()
    {
        try
        {
            var pressureReadings = BaseHOBOFile.Channels.First(x =>
                x.DataCatagory == ChannelDataCategory.Normal &&
                x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
            var externalBaroReadings = BaseHOBOFile.Channels.FirstOrDefault(x =>
                x.SensorType == SensorType.Temperature && x.DataCatagory == ChannelDataCategory.Normal)?.Readings;

            IList<IReading> baroReadings = null;
            if (!ShouldUseConstantBaroValue)
            {
                baroReadings = PickedBaroData;
            }

            var externalBaroDatasetReadings = new List<IReading>();
            var externalWaterDepthDatasetReadings = new List<IReading>();

            Dictionary<DateTime, double> tempDict = null;
            // The lookup is keyed by exact timestamp. Duplicate times keep the last value.
            // externalBaroReadings is whatever temperature logger channel is found first, and it
            // is only read when the temperature preset is in use.
            if (_actualWaterDensity == 0)
            {
                tempDict = new Dictionary<DateTime, double>();
                foreach (var tmpReading in externalBaroReadings)
                {
                    if (tempDict.ContainsKey(tmpReading.Time))
                    {
                        tempDict[tmpReading.Time] = tmpReading.Value;
                    }
                    else
                    {
                        tempDict.Add(tmpReading.Time, tmpReading.Value);
                    }
                }
            }

            foreach (var pressureReading in pressureReadings)
            {
                if (double.IsNaN(pressureReading.Value))
                {
                    //No Data
                    externalBaroDatasetReadings.Add(new DataReading(pressureReading.Time, double.NaN, false));
                    externalWaterDepthDatasetReadings.Add(
                        new DataReading(pressureReading.Time, double.NaN, false));
                    continue;
                }

                double barometricPressure = 0;
                if (ShouldUseConstantBaroValue)
                {
                    barometricPressure = _actualConstBaroVal;
                }
                else
                {
                    // Readings on either side of the nearest index are used for interpolation.
                    // Either neighbour is dropped when it falls on the wrong side of the pressure
                    // timestamp, so the value isn't extrapolated from two readings on one side.
                    var index = FindNearestIndex(baroReadings, pressureReading.Time);
                    var lowerReading = baroReadings[Math.Max(0, index - 1)];
                    var upperReading = baroReadings[Math.Min(baroReadings.Count - 1, index)];
                    if (lowerReading.Time > pressureReading.Time)
                    {
                        //No interpolation !!! If lower date is greater then pressure reading date time.
                        lowerReading = null;
                    }

                    if (upperReading.Time < pressureReading.Time)
                    {
                        //No interpolation !!! If upper date is less then pressure reading date time.
                        upperReading = null;
                    }

                    barometricPressure = GetInterpolatedData(pressureReading, lowerReading,
                        upperReading);
                }

                // A pressure reading with no barometric value is skipped entirely, so it gets
                // neither a baro reading nor a depth reading. That shifts positions in
                // externalWaterDepthDatasetReadings against the reference-time list.
                if (double.IsNaN(barometricPressure))
                {
                    continue;
                }

                var pressureReadingVal = pressureReading.Value;
                if (!_isSIUint)
                {
                    pressureReadingVal = Units.Pressure.ToSI(pressureReadingVal, false);
                }

                // pressureReadingVal and barometricPressure are both in SI kPa at this point. For
                // US units the reading was converted just above, and _actualConstBaroVal and the
                // picked data are subtracted as they stand.
                var pressureDiff = pressureReadingVal - barometricPressure;
                double densityOfWater = _actualWaterDensity;

                // A density of 0 marks the temperature-adjusted preset. Density is then worked out
                // per reading from the temperature value that has the same timestamp.
                if (_actualWaterDensity == 0f && tempDict != null)
                {
                    //special case for use waterTemp as reference to get the waterlevel density
                    if (tempDict.TryGetValue(pressureReading.Time, out var waterTempDenominator))
                    {
                        if (!_isSIUint)
                        {
                            waterTempDenominator =
                                Units.Temperature.ToSI(waterTempDenominator, false);
                        }

                        //Getting density of water: Pressure(Kgm) = Density of Water * Gravity * Height
                        // Temp = was only available in ˚ C  so using formula to reach the density temp
                        // appropriately according to the given temperature.
                        densityOfWater = double.IsNaN(waterTempDenominator)
                            ? 1000
                            : (999.83952 + (16.945176 * waterTempDenominator) -
                               (0.0079870401 * Math.Pow(waterTempDenominator, 2)) -
                               (0.000046170461 * Math.Pow(waterTempDenominator, 3))
                               + (0.00000010556302 * Math.Pow(waterTempDenominator, 4)) -
                               (0.00000000028054253 * Math.Pow(waterTempDenominator, 5))) /
                              (1 + (0.01687985 * waterTempDenominator));
                    }
                    else
                    {
                        // A reading with no temperature at exactly the same timestamp uses 1000
                        // kg/m³, so timestamps that don't line up quietly switch to fresh-water
                        // density.
                        densityOfWater = 1000;
                    }
                }

                // Depth from gauge pressure: kPa × 1000 gives Pa, divided by g (9.80665) times
                // density in kg/m³. For example, 10 kPa over fresh water gives 10000 / (9.80665 ×
                // 1000) ≈ 1.02 m.
                var waterDepth = (pressureDiff * 1000) / (9.80665 * densityOfWater);

                // The barometric value is turned back into the display unit. Depth is converted
                // here only when no reference offset follows; otherwise the offset has to be added
                // in metres first and converted after.
                if (!_isSIUint)
                {
                    barometricPressure = Units.Pressure.ToUS(barometricPressure, false);
                    if (!ShouldUseRefWaterLevel)
                    {
                        waterDepth = Units.WaterDepth.ToUS(waterDepth, false);
                    }
                }


                externalBaroDatasetReadings.Add(new DataReading(pressureReading.Time, barometricPressure, false));
                externalWaterDepthDatasetReadings.Add(new DataReading(pressureReading.Time, waterDepth, false));
            }

            // The offset is set so that the depth at the chosen reference time equals the entered
            // level. If the entered level is 2.0 m and the computed depth there is 1.4 m, every
            // reading gets +0.6 m.
            if (ShouldUseRefWaterLevel)
            {
                //find the ref Water Level at particular time
                var refWaterLevelByTime =
                    externalWaterDepthDatasetReadings[(int)SelectedWaterLevelTime.Value].Value;
                var refWaterLevelDiffToBeApplied = _actualRefWaterLevel - refWaterLevelByTime;
                foreach (var wtrReading in externalWaterDepthDatasetReadings)
                {
                    // NaN depths are left alone, so gaps stay gaps and are not moved by the
                    // offset.
                    if (!double.IsNaN(wtrReading.Value))
                    {
                        (wtrReading as DataReading).Value =
                            wtrReading.Value + refWaterLevelDiffToBeApplied;
                        if (!_isSIUint)
                        {
                            (wtrReading as DataReading).Value =
                                Units.WaterDepth.ToUS(wtrReading.Value, false);
                        }
                    }
                }
            }

            // An existing external barometric channel has its readings replaced and is reused.
            // Otherwise a new channel is appended after the highest ordinal, so running this more
            // than once doesn't stack up duplicate channels.
            if (BaseHOBOFile.Channels.Any(x => x.SensorType == SensorType.BarometricPressure && x.IsExternal))
            {
                var externalBarometer =
                    (ParsedChannel)BaseHOBOFile.Channels.First(x =>
                        x.SensorType == SensorType.BarometricPressure && x.IsExternal);
                externalBarometer.Readings =
                    externalBaroDatasetReadings.ToObservableRangeCollection<IReading>();
                var parsedChannel = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{externalBarometer.AssociatedChannel.ChannelId}", externalBarometer.AssociatedChannel);
                BaseHOBOFile.Device.AddToProperties(parsedChannel);
            }
            else
            {
                var baroPressureChannel = CreateParsedChannel("BarometricPressureSensor2C_32bit",
                    (byte)(BaseHOBOFile.Device.Properties.Channels.GetOrderedChannelsByOrdinal().Last().Ordinal +
                           1),
                    BaseHOBOFile.Channels.Count + 1);

                baroPressureChannel.Readings =
                    externalBaroDatasetReadings.ToObservableRangeCollection<IReading>();
                BaseHOBOFile.Channels.Add(baroPressureChannel);
                var parsedChannel = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{baroPressureChannel.AssociatedChannel.ChannelId}",
                    baroPressureChannel.AssociatedChannel);
                BaseHOBOFile.Device.AddToProperties(parsedChannel);
            }

            // The water level channel follows the same reuse-or-create rule. Density, reference
            // level and the set flag are stored on it in SI units; a density of 0 is stored when
            // the temperature preset was used.
            if (BaseHOBOFile.Channels.Any(x =>
                    x.SensorType == SensorType.WaterDepth && x.IsExternal))
            {
                var externalWaterLevel =
                    (ParsedChannel)BaseHOBOFile.Channels.First(x =>
                        x.SensorType == SensorType.WaterDepth && x.IsExternal);
                var wltpSensorChannelWaterLevel =
                    externalWaterLevel.AssociatedChannel as WaterLevelChannel;

                wltpSensorChannelWaterLevel.WaterDensity = _actualWaterDensity;
                wltpSensorChannelWaterLevel.ReferenceWaterLevel =
                    _actualRefWaterLevel;
                wltpSensorChannelWaterLevel.IsRefWaterLevelSet =
                    true;
                externalWaterLevel.Readings = externalWaterDepthDatasetReadings
                    .ToObservableRangeCollection<IReading>();
                var parsedChannel = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{externalWaterLevel.AssociatedChannel.ChannelId}",
                    externalWaterLevel.AssociatedChannel);
                BaseHOBOFile.Device.AddToProperties(parsedChannel);
            }
            else
            {
                var wltpSensorChannel = CreateParsedChannel("WaterDepthSensor2E",
                    (byte)(BaseHOBOFile.Device.Properties.Channels.GetOrderedChannelsByOrdinal().Last().Ordinal +
                           1),
                    BaseHOBOFile.Channels.Count + 1);
                var wltpSensorChannelWaterLevel = wltpSensorChannel.AssociatedChannel as WaterLevelChannel;

                wltpSensorChannelWaterLevel.WaterDensity = _actualWaterDensity;
                wltpSensorChannelWaterLevel.ReferenceWaterLevel =
                    _actualRefWaterLevel;
                wltpSensorChannelWaterLevel.IsRefWaterLevelSet =
                    true;
                wltpSensorChannel.Readings = externalWaterDepthDatasetReadings
                    .ToObservableRangeCollection<IReading>();
                BaseHOBOFile.Channels.Add(wltpSensorChannel);
                var parsedChannel = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{wltpSensorChannel.AssociatedChannel.ChannelId}", wltpSensorChannel.AssociatedChannel);
                BaseHOBOFile.Device.AddToProperties(parsedChannel);
            }

            var sensorPort =
                BaseHOBOFile.Device.Properties.SensorPorts.FirstOrDefault(sp =>
                    sp.PropertyName == "SensorPortExternal");

            var deviceSource = AppResources.DataSourceCreatedFromMessage + "\n" + (ShouldUseConstantBaroValue
                ? string.Format(AppResources.DataSourceConstBaroValMessage,
                    ConstantBaroPressureValue + " " + BaroPressureUnit)
                : string.Format(AppResources.DataSourceExternalFileMessage, PickedDataFileName));
            // The external sensor port records where the data came from, either a constant value
            // or a file name. It is created on first use and only has its Source updated after
            // that.
            if (sensorPort == null)
            {
                var tempSensorPort = new SensorPort
                {
                    PortType = SensorPortType.External,
                    Source = deviceSource,
                    SecondaryName = SensorSelectionInfo.SelectedOption
                };
                sensorPort = DevicePropertyBuilder.Build<ISensorPort>("SensorPortExternal", tempSensorPort);
            }
            else
            {
                (sensorPort.Value as SensorPort).Source = deviceSource;
            }

            BaseHOBOFile.Device.AddToProperties(sensorPort);
            return true;
        }
        catch (Exception ex)
        {
            ApplicationLogger._LogError(this,
                "BarometricCompensationAssistant failed. ApplyAssistant Failed. Message => " + ex.Message + "\n" +
                ex.StackTrace, ex.StackTrace);
            return false;
        }
    }

    private ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal)
    {
        // 10240 is passed as given to both the sensor table lookup and channel creation, and it
        // must be the same in both places.
        var (sensorSpec, channelSpec, xfer) =
            SensorTable.Instance[((short)10240, sensorName)];
        var wltpSensorChannel = (Channel)UtilityMethods.CreateChannel(sensorName, (short)10240);
        // Ordinal, ChannelId and Order all take the same value, which the callers use to build the
        // "Channel{id}" property name.
        wltpSensorChannel.Ordinal = ordinal;
        wltpSensorChannel.ChannelId = ordinal;
        wltpSensorChannel.Order = ordinal;
        wltpSensorChannel.ConfiguredSensorId = sensorSpec.SID;
        wltpSensorChannel.SensorSpec = sensorSpec;
        wltpSensorChannel.ChannelSpec = channelSpec;
        wltpSensorChannel.Xfer = xfer;
        wltpSensorChannel.ChannelEnabled = wltpSensorChannel.IsLoggingEnabled =
            wltpSensorChannel.DefaultVisible = true;
        wltpSensorChannel.Type = string.Empty;
        wltpSensorChannel.SensorPort = "SensorPortExternal";
        wltpSensorChannel.DependentOn = Array.Empty<int>();
        var parsedChannel = new ParsedChannel(wltpSensorChannel)
        {
            DataOrdinal = dataOrdinal,
            BitSize = (int)wltpSensorChannel.ChannelSpec.DataBitSize,
            ChannelName = SensorLabels.STRING[(int)sensorSpec.SensorType],
            DataCatagory = ChannelDataCategory.Normal,
            IsExternal = true,
            IsDerived = false
        };
        parsedChannel.SetChannelUnits(wltpSensorChannel.Unit.SIUnit);
        return parsedChannel;
    }

    private void HandleCancelClicked(object obj)
    {
        NavigationService.RemoveModalPageAsync();
    }

    /// <summary>
    /// Validates input values and the picked barometric data file intersection before applying
    /// the data assistance calculations, notifying subscribers on success.
    /// </summary>
    /// <param name="obj">The command parameter (unused).</param>
    /// <returns>A task that completes when the save operation finishes.</returns>
    private async Task HandleSaveClicked(object obj)
    {
        if (Validate(true))
        {
            RecordMixpanelEvent("HC_Water_Level_Data_Assistance_Save",
                "Data File Viewer");
            if (IsManualWaterDensity)
            {
                // Validate has already accepted this text. An empty field parses to 0, which the
                // range check rejects in manual mode.
                float.TryParse(WaterDensityValue, out var tempActWaterDensity);
                _actualWaterDensity = _isSIUint
                    ? tempActWaterDensity
                    : (float)_densityUnit.ToSI(tempActWaterDensity);
            }

            if (ShouldUseRefWaterLevel)
            {
                float.TryParse(ReferenceWaterLevelValue, out var tempActRefWaterLevel);
                _actualRefWaterLevel = _isSIUint
                    ? tempActRefWaterLevel
                    : (float)Units.WaterDepth.ToSI(tempActRefWaterLevel);
            }

            if (ShouldUseConstantBaroValue)
            {
                float.TryParse(ConstantBaroPressureValue, out var tempActConstantPressure);
                _actualConstBaroVal = _isSIUint ? tempActConstantPressure : (float)Units.Pressure.ToSI(tempActConstantPressure);
            }

            // The calculation runs off the UI thread. It mutates BaseHOBOFile channels that the
            // view may also be reading.
            var isDataAssistantDone = await Task.Run(() => ApplyDataAssistant());
            if (isDataAssistantDone)
            {
                //Untie the reference only from this ViewModel. Not from static of ViewModel
                //For letting new instance of VM object can draw screen
                var vm = Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>();
                vm.PickedFileSelected -= Vm_PickedFileSelected;
                // The picker handler is detached before notifying subscribers, mirroring what
                // OnDisAppearing does.
                OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorApplyingWaterLevelAssistant,
                    "", AppResources.ButtonOK,
                    async () =>
                    {
                        await NavigationService.RemoveModalPageAsync();
                        await NavigationService.NavigateBack();
                    });
            }
        }
    }

    /// <summary>
    /// Opens the modal page used to pick a barometric data file for compensation,
    /// filtered to a date range intersecting the base file.
    /// </summary>
    /// <returns>A task that completes when navigation to the picker page finishes.</returns>
    private async Task HandlePickFileClicked()
    {
        var intersectedDates = new Tuple<DateTime, DateTime>(_fromDate, _toDate);
        var vm = Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>();
        // Removing the handler before adding it keeps exactly one subscription when the button is
        // tapped more than once.
        vm.PickedFileSelected -= Vm_PickedFileSelected;
        vm.PickedFileSelected += Vm_PickedFileSelected;
        await NavigationService.NavigateToAsync<PickDataFileForDataAssistantViewModel>(
            new PickFilePolicy(SensorSelectionInfo.BaseFileName, DataAssistantType.WaterLevelAssistant,
                intersectedDates), NordeTor.UI.Services.NavigationService.DisplayType.Popup);
    }

    /// <summary>
    /// Handles the picked file selection event, storing the picked barometric readings,
    /// computing the intersected date range, and regenerating reference water level time options.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments containing the picked file data and file name.</param>
    private void Vm_PickedFileSelected(object sender, PickedFileEventArgs e)
    {
        PickedBaroData = e.PickedData;
        PickedDataFileName = e.FileName;
        var dateRange1 = new DateRange(_fromDate, _toDate);
        // Throws if the picked data is empty. Reference times are limited to the overlap of the
        // base file and the picked file.
        var dateRange2 = new DateRange(PickedBaroData.First().Time,
            PickedBaroData.Last().Time);
        var intersectedDate = dateRange1.Intersect(dateRange2);
        ApplicationLogger._LogInfo(this,
            $"Picked File for Data Assistant. Type of File {e.FileType}", "Vm_PickedFileSelected");
        ApplicationLogger._LogInfo(this, $"Base File Dates => {dateRange1}",
            "Vm_PickedFileSelected");
        ApplicationLogger._LogInfo(this, $"Picked File Dates => {dateRange2}",
            "Vm_PickedFileSelected");
        var pressureReadings = BaseHOBOFile.Channels
            .First(x => x.DataCatagory == ChannelDataCategory.Normal && x.Ordinal == SensorSelectionInfo.SelectedOrdinal)
            .Readings.Where(x => x.Time >= intersectedDate.Start && x.Time <= intersectedDate.End);


        GenerateRefWaterLevelTimes(pressureReadings);
        Validate();
    }

    /// <summary>
    /// Handles presets water density selection. Disables manual entry, applies the selected
    /// preset density, clears the manual field, and revalidates the form.
    /// </summary>
    /// <param name="obj">The selected <see cref="IOptionItem"/> whose value is the density.</param>
    private void WaterDensityChanged(object obj)
    {
        IsManualWaterDensity = false;
        var options = obj as OptionItem;
        // The preset value is a double rounded for display, so the density used is the rounded
        // figure.
        _actualWaterDensity = (float)(double)options.Value;
        WaterDensityValue = "";
        Validate();
    }

    /// <summary>
    /// Rebuilds the list of water density presets (fresh, salt, brackish, temperature-adjusted)
    /// and selects the first option by default.
    /// </summary>
    private void GenerateWaterDensities()
    {
        byte index = 0;
        // Clear and the Adds are queued to the UI thread, but the First() calls below run right
        // away. They depend on that queue having run, or they throw on an empty collection.
        MainThread.BeginInvokeOnMainThread(WaterDensities.Clear);
        foreach (var item in _waterLevelDensities)
        {
            if (IsTempChannelLoggingEnabled() == false && index == 0)
            {
                index++;
                continue;
            }

            // The label shows the unit-converted value, but Value keeps the SI density, because
            // _actualWaterDensity is always SI.
            var value = _isSIUint ? item.Density : _densityUnit.ToUS(item.Density);
            MainThread.BeginInvokeOnMainThread(() => WaterDensities.Add(new OptionItem
            {
                IsCheckVisible = false,
                OptionKey = item.Type,
                Option = item.Density == 0 ? item.Type :
                    item.Type + " (" + string.Format(_waterDensityStringFormat, value,
                        _isSIUint
                            ? _densityUnit.SIUnit
                            : _densityUnit.USUnit) + ")",
                Value = Math.Round(item.Density, _densityUnit.DisplayPattern.GetDecimalPointsAllowed())
            }));
        }

        WaterDensities.First().IsCheckVisible = true;
        _actualWaterDensity = (float)(double)WaterDensities.First().Value;
    }

    /// <summary>
    /// Asynchronously builds the list of reference water level time options from the readings,
    /// preserving the currently selected time when still valid, otherwise defaulting to the first one.
    /// </summary>
    /// <param name="absReadings">The readings to derive selectable reference water level times from.</param>
    private void GenerateRefWaterLevelTimes(IEnumerable<IReading> absReadings)
    {
        IsBusy = true;
        Task.Run(() =>
        {
            // Materialised once so that Count and indexing don't enumerate a deferred Where query
            // more than once.
            var readings = absReadings as IList<IReading> ?? absReadings.ToList();
            var readingCount = readings.Count;
            var times = new List<IOptionItem>(readingCount);
            for (var i = 0; i < readingCount; i++)
            {
                var reading = readings[i];
                times.Add(new OptionItem
                {
                    Value = i,
                    IsCheckVisible = (i == 0),
                    OptionKey = reading.Time.ToString("MM/dd/yyyy HH:mm:ss"),
                    Option =
                        $"{reading.Time.ToString("MM/dd/yyyy HH:mm:ss")} [{AppResources.MeasurementUnitPressure} = {Units.Pressure.FormatReading(reading.Value)} {(_isSIUint ? Units.Pressure.SIUnit : Units.Pressure.USUnit)}]"
                });
            }

            // A previously chosen time survives only if it parses back and lies within the new
            // readings' range. In that case the option with the same time in the new list is selected.
            var hasValidSelectedReferenceTime =
                DateTime.TryParse(SelectedWaterLevelTime?.OptionKey, out var oldSelectedReferenceTime);

            if (hasValidSelectedReferenceTime)
            {
                // An empty list invalidates the selection, but since times is also empty, nothing
                // gets selected.
                if (readingCount == 0 || oldSelectedReferenceTime < readings[0].Time ||
                    oldSelectedReferenceTime > readings[readingCount - 1].Time)
                {
                    hasValidSelectedReferenceTime = false;
                }
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                RefWaterLevelTimes = times;
                var matchingTime = hasValidSelectedReferenceTime
                    ? times.FirstOrDefault(x => x.OptionKey == SelectedWaterLevelTime?.OptionKey)
                    : null;
                if (matchingTime != null)
                {
                    SelectedWaterLevelTime = matchingTime;
                }
                else if (times.Count > 0)
                {
                    SelectedWaterLevelTime = times.First();
                }

                IsBusy = false;
            });
        });
    }

    /// <summary>
    /// Checks whether a temperature channel with recorded readings exists, which is used to
    /// enable density computation based on temperature.
    /// </summary>
    /// <returns><c>true</c> if a temperature channel with at least one reading is present.</returns>
    private bool IsTempChannelLoggingEnabled()
    {
        var channel = BaseHOBOFile.Channels.FirstOrDefault(x => x.SensorType == SensorType.Temperature);
        if (channel == null)
        {
            return false;
        }

        return channel.Readings.Any();
    }

    /// <summary>
    /// Returns whether the value is empty or parses as a valid float.
    /// </summary>
    /// <param name="enteredValue">The raw text entered by the user.</param>
    /// <returns><c>true</c> if the value is empty or numeric.</returns>
    private bool IsValidValue(string enteredValue)
    {
        // Empty input counts as well-formed here, and the later range checks then see 0.
        if (string.IsNullOrEmpty(enteredValue))
        {
            return true;
        }

        return float.TryParse(enteredValue, out var _);
    }

    /// <summary>
    /// Checks whether the entered water density falls within the configured locale range.
    /// </summary>
    /// <returns><c>true</c> if within the allowed range; otherwise <c>false</c>.</returns>
    private bool IsWaterDensityValueValid()
    {
        var min = _isSIUint
            ? _minimumWaterDensityInKgm
            : _minimumWaterDensityInFtlb;
        var max = _isSIUint
            ? _maximumWaterDensityInKgm
            : _maximumWaterDensityInFtlb;

        // When parsing fails the value is 0, which is below the density minimum, so it is
        // rejected.
        float.TryParse(WaterDensityValue, out var waterDensityVal);
        return waterDensityVal >= min &&
               waterDensityVal <= max;
    }

    /// <summary>
    /// Checks whether the entered reference water level falls within the configured locale range.
    /// </summary>
    /// <returns><c>true</c> if within the allowed range; otherwise <c>false</c>.</returns>
    private bool IsReferenceWaterLevelValueValid()
    {
        var min = _isSIUint
            ? _minimumReferenceWaterLevelInM
            : _minimumReferenceWaterLevelInfeet;
        var max = _isSIUint
            ? _maximumReferenceWaterLevelInM
            : _maximumReferenceWaterLevelInFeet;

        // When parsing fails the value is 0, which lies inside both level ranges, so it is
        // accepted.
        float.TryParse(ReferenceWaterLevelValue, out var waterLevelVal);
        return waterLevelVal >= min && waterLevelVal <= max;
    }

    /// <summary>
    /// Checks whether the entered constant barometric pressure falls within the 40-110 kPa
    /// (or US equivalent) validated range.
    /// </summary>
    /// <returns><c>true</c> if within the allowed range; otherwise <c>false</c>.</returns>
    private bool IsConstantBaroValueValid()
    {
        float barometricPressureMinValue = _isSIUint ? 40 : (float)Units.Pressure.ToUS(40);
        float barometricPressureMaxValue = _isSIUint ? 110 : (float)Units.Pressure.ToUS(110);

        float.TryParse(ConstantBaroPressureValue, out var pressureVal);
        return pressureVal >= barometricPressureMinValue && pressureVal <= barometricPressureMaxValue;
    }

    #endregion Methods

    #region Helper Methods

    /// <summary>
    /// Clears the check-mark indicator from all water density preset options.
    /// </summary>
    private void ClearWaterDensityChecks()
    {
        foreach (var item in WaterDensities)
        {
            item.IsCheckVisible = false;
        }
    }

    /// <summary>
    /// Re-runs reference water level time generation against the pressure readings
    /// of the current data file after a short delay.
    /// </summary>
    private async Task RegenerateRefWaterLevelTimesAsync()
    {
        await Task.Delay(10);
        GenerateRefWaterLevelTimes(BaseHOBOFile.Channels
            .First(x => x.SensorType == SensorType.AbsolutePressure).Readings);
    }

    #endregion Helper Methods
}
