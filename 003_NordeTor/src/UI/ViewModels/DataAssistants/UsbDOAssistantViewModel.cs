/*
 * Corrects a chosen dissolved-oxygen channel of a parsed logger file for salinity, barometric
 * pressure and field-calibration drift. It then writes the corrected DO and the series it used
 * back into that file as new external channels. Init must run first: it loads the selected
 * channel's readings, builds the calibration-point and pressure-option lists and resets every
 * input, while _isInitRunning keeps Validate silent. The salinity and pressure source setters drop
 * the matching picked file when their value changes. HandlePickFileClicked opens a picker page
 * whose result comes back through Vm_PickedFileSelected, which narrows the selectable calibration
 * points to the time overlap. ProceedClicked validates, runs ApplyDataAssistant on a worker
 * thread, and raises OnDataAssistantApplied on success or shows an error dialog otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using LightInject;
using Microsoft.Maui.Storage;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using NordeTor.UI.Services.NavigationService;
using static LorraVex.Utilities.Units;
using SensorPort = LorraVex.Devices.Properties.SensorPort;

namespace NordeTor.UI.ViewModels.DataAssistants;

/// <summary>
/// Holds the dialog state as bindable properties backed by the private fields below, each stored
/// through SetProperty. Several setters also run Validate, so the inline error texts follow the
/// user's edits without waiting for Proceed.
/// </summary>
public class UsbDOAssistantViewModel : DataAssistantViewModel
{
    /// <summary>
    /// A changed value discards any picked salinity or specific-conductance data, so data picked
    /// under the old setting is not carried into a new one. Setting the same value again keeps the
    /// picked data.
    /// </summary>
    public bool IsSalinityAdjustmentEnabled
    {
        get { return _isSalinityAdjustmentEnabled; }
        set
        {
            if (value != _isSalinityAdjustmentEnabled)
            {
                // ClearSalinityDataFile reads BaseHOBOFile and CalibrationReadings, so a change to
                // this flag before Init has set them throws. Init builds the reading list before
                // it assigns this property.
                ClearSalinityDataFile();
            }

            SetProperty(ref _isSalinityAdjustmentEnabled, value);
        }
    }

    /// <summary>
    /// Values above SpecificConductance fall back to SalinityValue. A real change of type drops
    /// picked salinity data and swaps SalinityInputUnit between salinity and conductivity units in
    /// the unit system read from preferences.
    /// </summary>
    public int SalinityInputType
    {
        get { return _salinityInputType; }
        set
        {
            if (value > (int)SalinityInputOption.SpecificConductance)
            {
                value = (int)SalinityInputOption.SalinityValue;
            }

            if (value != _salinityInputType)
            {
                if (value != _salinityInputType)
                {
                    ClearSalinityDataFile();
                }

                SetProperty(ref _salinityInputType, value);
                // The unit label follows _isSIUnit, the app-wide units preference, not the units
                // stored in the file.
                if (_salinityInputType == (int)SalinityInputOption.SalinityValue)
                {
                    SalinityInputUnit = _isSIUnit ? Salinity.SIUnit : Salinity.USUnit;
                }
                else
                {
                    SalinityInputUnit = _isSIUnit ? Conductivity.SIUnit : Conductivity.USUnit;
                }
            }
        }
    }

    /// <summary>
    /// Switching between a typed constant and a picked file drops any picked salinity data.
    /// Validate then re-checks the constant, or the missing file on Proceed; during Init it returns
    /// straight away.
    /// </summary>
    public bool ShouldUseConstantSalinityValue
    {
        get { return _shouldUseConstantSalinityValue; }
        set
        {
            if (value != _shouldUseConstantSalinityValue)
            {
                ClearSalinityDataFile();
            }

            SetProperty(ref _shouldUseConstantSalinityValue, value);
            Validate();
        }
    }

    /// <summary>
    /// Kept as text and parsed later by float.TryParse in Validate and double.TryParse in
    /// ApplyDataAssistant, both using the current culture. The setter does not validate, so an
    /// out-of-range entry is reported only when another setter or Proceed runs Validate.
    /// </summary>
    public string ConstantSalinityValue
    {
        get { return _constantSalinityValue; }
        set { SetProperty(ref _constantSalinityValue, value); }
    }

    /// <summary>
    /// Appended after the constant value in the description text that ApplyDataAssistant stores on
    /// the salinity or specific-conductance sensor port.
    /// </summary>
    public string SalinityInputUnit
    {
        get { return _salinityInputUnit; }
        set { SetProperty(ref _salinityInputUnit, value); }
    }

    /// <summary>
    /// Shows either the picked file's name or the no-file label. When a file is used, the name is
    /// also written into the series description.
    /// </summary>
    public string PickedSalinityDataFileName
    {
        get { return _pickedSalinityDataFileName; }
        set { SetProperty(ref _pickedSalinityDataFileName, value); }
    }

    public string ErrorMessageForSalinity
    {
        get { return _errorMessageForSalinity; }
        set { SetProperty(ref _errorMessageForSalinity, value); }
    }

    /// <summary>
    /// A changed value discards the picked pressure file. Turning pressure off also moves both
    /// calibration-point pressure options to the last option, so neither point is left on
    /// FromEarlier, which Validate rejects while pressure is off.
    /// </summary>
    public bool IsBaroPressureEnabled
    {
        get { return _isBaroPressureEnabled; }
        set
        {
            if (value != _isBaroPressureEnabled)
            {
                ClearBaroDataFile();
            }

            SetProperty(ref _isBaroPressureEnabled, value);
            if (!value)
            {
                // Last() is EnteredHere in the list Init builds. After OnDisAppearing has set the
                // list to null, turning pressure off throws here until Init runs again.
                StartBaroCalPointOption = EndingBaroCalPointOption = BaroCalPointOptions.Last();
            }

            Validate();
        }
    }

    /// <summary>
    /// Switching between a constant pressure and a picked file drops the picked pressure data and
    /// re-runs Validate.
    /// </summary>
    public bool ShouldUseConstantBaroValue
    {
        get { return _shouldUseConstantBaroValue; }
        set
        {
            if (value != _shouldUseConstantBaroValue)
            {
                ClearBaroDataFile();
            }

            SetProperty(ref _shouldUseConstantBaroValue, value);
            Validate();
        }
    }

    /// <summary>
    /// Entered in the display unit. Validate checks it against 40 to 110 in SI units, or those
    /// bounds converted to US units, and ApplyDataAssistant converts a US entry to SI before using
    /// it.
    /// </summary>
    public string ConstantBaroPressureValue
    {
        get { return _constantBaroPressureValue; }
        set { SetProperty(ref _constantBaroPressureValue, value); }
    }

    public string BaroPressureUnit
    {
        get { return _baroPressureUnit; }
        set { SetProperty(ref _baroPressureUnit, value); }
    }

    public string PickedBaroDataFileName
    {
        get { return _pickedBaroDataFileName; }
        set { SetProperty(ref _pickedBaroDataFileName, value); }
    }

    public string ErrorMessageForBaro
    {
        get { return _errorMessageForBaro; }
        set { SetProperty(ref _errorMessageForBaro, value); }
    }

    /// <summary>
    /// Validate checks the elevation only inside the pressure section. ApplyDataAssistant subtracts
    /// its height adjustment from every pressure it has converted to atmospheres, including a typed
    /// calibration-point pressure.
    /// </summary>
    public bool ShouldUseElevation
    {
        get { return _shouldUseElevation; }
        set
        {
            SetProperty(ref _shouldUseElevation, value);
            Validate();
        }
    }

    public string ConstantElevationValue
    {
        get { return _constantElevationValue; }
        set { SetProperty(ref _constantElevationValue, value); }
    }

    public string ElevationUnit
    {
        get { return _elevationUnit; }
        set { SetProperty(ref _elevationUnit, value); }
    }

    public string ErrorMessageForElevation
    {
        get { return _errorMessageForElevation; }
        set { SetProperty(ref _errorMessageForElevation, value); }
    }

    /// <summary>
    /// Turning calibration off also switches off reporting between points, so output is not clipped
    /// to points that no longer apply.
    /// </summary>
    public bool IsFieldCalibrationEnabled
    {
        get { return _isFieldCalibrationEnabled; }
        set
        {
            SetProperty(ref _isFieldCalibrationEnabled, value);
            if (!value)
            {
                IsReportDataBetweenPointsEnabled = false;
            }

            Validate();
        }
    }

    /// <summary>
    /// Values above Pressure fall back to Percentage. In Percentage mode each point value is a
    /// reference DO that is compared with the salinity-corrected logged DO. In Pressure mode the
    /// reference is the saturated DO at the point's temperature and a pressure.
    /// </summary>
    public int FieldCalibrationType
    {
        get { return _fieldCalibrationType; }
        set
        {
            if (value > (int)FieldCalibrationChoiceType.Pressure)
            {
                value = (int)FieldCalibrationChoiceType.Percentage;
            }

            if (value != _fieldCalibrationType)
            {
                SetProperty(ref _fieldCalibrationType, value);
            }

            Validate();
        }
    }

    public bool IsStartingCalibrationPointEnabled
    {
        get { return _isStartingCalibrationPointEnabled; }
        set
        {
            SetProperty(ref _isStartingCalibrationPointEnabled, value);
            Validate();
        }
    }

    /// <summary>
    /// One option per DO reading in the current selectable window. Each Value is the reading's
    /// index in the full selected channel, not its position in this list, so ApplyDataAssistant can
    /// index the channel and the temperature channel directly with it.
    /// </summary>
    public ObservableCollection<OptionItem> CalibrationReadings
    {
        get { return _calibrationReadings; }
        set { SetProperty(ref _calibrationReadings, value); }
    }

    public OptionItem SelectedStartingCalibrationPoint
    {
        get { return _selectedStartingCalibrationPoint; }
        set { SetProperty(ref _selectedStartingCalibrationPoint, value); }
    }

    /// <summary>
    /// Init builds the list with FromEarlier first and EnteredHere last, and every fallback in this
    /// class takes Last(). OnDisAppearing sets it to null.
    /// </summary>
    public ObservableCollection<OptionItem> BaroCalPointOptions
    {
        get { return _baroCalPointOptions; }
        set { SetProperty(ref _baroCalPointOptions, value); }
    }

    /// <summary>
    /// While pressure adjustment is off, FromEarlier is replaced by the last option. The entry box
    /// is enabled only for EnteredHere, and a null option disables it. Example: with pressure off,
    /// picking FromEarlier stores EnteredHere and enables the entry box.
    /// </summary>
    public OptionItem StartBaroCalPointOption
    {
        get { return _startBaroCalPointOption; }
        set
        {
            if (value != null)
            {
                if ((int)value.Value == (int)BaroCalOption.FromEarlierLabel && !IsBaroPressureEnabled)
                {
                    value = BaroCalPointOptions.Last();
                }

                IsStartCalBaroEntryEnabled = (int)value.Value == (int)BaroCalOption.EnteredHereLabel;
            }
            else
            {
                IsStartCalBaroEntryEnabled = false;
            }

            SetProperty(ref _startBaroCalPointOption, value);
            Validate();
        }
    }

    public bool IsStartCalBaroEntryEnabled
    {
        get { return _isStartCalBaroEntryEnabled; }
        set { SetProperty(ref _isStartCalBaroEntryEnabled, value); }
    }

    public string ConstantStartPointValue
    {
        get { return _constantStartPointValue; }
        set { SetProperty(ref _constantStartPointValue, value); }
    }

    public string ErrorMessageForStartingCalPoint
    {
        get { return _errorMessageForStartingCalPoint; }
        set { SetProperty(ref _errorMessageForStartingCalPoint, value); }
    }

    public bool IsEndingCalibrationPointEnabled
    {
        get { return _isEndingCalibrationPointEnabled; }
        set
        {
            SetProperty(ref _isEndingCalibrationPointEnabled, value);
            Validate();
        }
    }

    public OptionItem SelectedEndingCalibrationPoint
    {
        get { return _selectedEndingCalibrationPoint; }
        set { SetProperty(ref _selectedEndingCalibrationPoint, value); }
    }

    /// <summary>
    /// Mirrors StartBaroCalPointOption for the ending point, with the same FromEarlier fallback and
    /// entry-box rule.
    /// </summary>
    public OptionItem EndingBaroCalPointOption
    {
        get { return _endingBaroCalPointOption; }
        set
        {
            if (value != null)
            {
                if ((int)value.Value == (int)BaroCalOption.FromEarlierLabel && !IsBaroPressureEnabled)
                {
                    value = BaroCalPointOptions.Last();
                }

                IsEndingCalBaroEntryEnabled = (int)value.Value == (int)BaroCalOption.EnteredHereLabel;
            }
            else
            {
                IsEndingCalBaroEntryEnabled = false;
            }

            SetProperty(ref _endingBaroCalPointOption, value);
            Validate();
        }
    }

    public bool IsEndingCalBaroEntryEnabled
    {
        get { return _isEndingCalBaroEntryEnabled; }
        set { SetProperty(ref _isEndingCalBaroEntryEnabled, value); }
    }

    public string ConstantEndPointValue
    {
        get { return _constantEndPointValue; }
        set { SetProperty(ref _constantEndPointValue, value); }
    }

    public string ErrorMessageForEndingCalPoint
    {
        get { return _errorMessageForEndingCalPoint; }
        set { SetProperty(ref _errorMessageForEndingCalPoint, value); }
    }

    /// <summary>
    /// When set, ApplyDataAssistant keeps only output readings between the times of the chosen
    /// points. IsFieldCalibrationEnabled clears it when calibration is turned off.
    /// </summary>
    public bool IsReportDataBetweenPointsEnabled
    {
        get { return _isReportDataBetweenPointsEnabled; }
        set { SetProperty(ref _isReportDataBetweenPointsEnabled, value); }
    }

    /// <summary>
    /// These defaults equal the values Init assigns. On the first Init the source setters therefore
    /// see no change and do not call the clear methods.
    /// </summary>
    private bool _isSalinityAdjustmentEnabled = true;
    private int _salinityInputType = (int)SalinityInputOption.SalinityValue;
    private bool _shouldUseConstantSalinityValue;
    private string _constantSalinityValue;
    private string _salinityInputUnit;
    private string _pickedSalinityDataFileName;
    private string _errorMessageForSalinity;
    private bool _isBaroPressureEnabled = true;
    private bool _shouldUseConstantBaroValue;
    private string _constantBaroPressureValue;
    private string _baroPressureUnit;
    private string _pickedBaroDataFileName;
    private string _errorMessageForBaro;
    private bool _shouldUseElevation;
    private string _constantElevationValue;
    private string _elevationUnit;
    private string _errorMessageForElevation;
    private bool _isFieldCalibrationEnabled;

    private int _fieldCalibrationType = (int)FieldCalibrationChoiceType.Percentage;
    private bool _isStartingCalibrationPointEnabled;
    private ObservableCollection<OptionItem> _calibrationReadings;
    private OptionItem _selectedStartingCalibrationPoint;
    private ObservableCollection<OptionItem> _baroCalPointOptions;
    private OptionItem _startBaroCalPointOption;
    private bool _isStartCalBaroEntryEnabled;
    private string _constantStartPointValue;
    private string _errorMessageForStartingCalPoint;
    private bool _isEndingCalibrationPointEnabled;
    private OptionItem _selectedEndingCalibrationPoint;
    private OptionItem _endingBaroCalPointOption;
    private bool _isEndingCalBaroEntryEnabled;
    private string _constantEndPointValue;
    private string _errorMessageForEndingCalPoint;
    private bool _isReportDataBetweenPointsEnabled;
    /// <summary>
    /// True when the units preference is SI. It selects display units and validation bounds, and
    /// decides whether ApplyDataAssistant converts typed values and temperatures to SI.
    /// </summary>
    private bool _isSIUnit;
    /// <summary>
    /// The time window offered to the file picker and shown in the info dialogs. It starts as the
    /// DO channel's first and last reading times and narrows to the overlap with the other kind of
    /// file once that file is picked.
    /// </summary>
    private DateTime _fromDate;
    private DateTime _toDate;
    /// <summary>
    /// Readings returned by the picker, null until a file is chosen and reset by the clear methods.
    /// For a specific-conductance file, _pickedSalinityData holds salinity converted from it and
    /// _pickedSpecCondData holds the raw values.
    /// </summary>
    private IList<IReading> _pickedBaroData;
    private IList<IReading> _pickedSalinityData;
    private IList<IReading> _pickedSpecCondData;
    /// <summary>
    /// While true, Validate returns false without touching any error text, so the setters Init
    /// calls do not report half-initialised state.
    /// </summary>
    private bool _isInitRunning;

    #region Private Properties

    private readonly DataAssistantCalculations dataAssistantCalculations = new DataAssistantCalculations();
    /// <summary>
    /// Description texts built during ApplyDataAssistant and read by
    /// CreatePctSatChannelSourceString. They must be filled before the output channels are created,
    /// which happens at the end of ApplyDataAssistant.
    /// </summary>
    private string _baroSeriesSource = string.Empty;
    private string _salinitySeriesSource = string.Empty;
    private string _specificConductanceSeriesSource = string.Empty;
    private string _adjDoSeriesSource = string.Empty;

    #endregion Private Properties

    #region Public Properties

    /// <summary>
    /// The parsed file being edited. ApplyDataAssistant changes its channels and device properties
    /// in place.
    /// </summary>
    public IHOBOParsedFile BaseHOBOFile { get; private set; }
    /// <summary>
    /// SelectedOrdinal picks the DO channel. The base file name goes into the picker policy, and
    /// SelectedOption becomes the secondary name of new external sensor ports.
    /// </summary>
    public SensorSelectionInfo SensorSelectionInfo { get; private set; }

    #endregion Public Properties

    #region Commands

    public AsyncRelayCommand CancelCommand { get; private set; }
    public AsyncRelayCommand SalinityDataFileInfoTappedCommand { get; private set; }
    public AsyncRelayCommand PickSalinityFileCommand { get; private set; }
    public AsyncRelayCommand BaroDataFileInfoTappedCommand { get; private set; }
    public AsyncRelayCommand PickBaroFileCommand { get; private set; }
    public AsyncRelayCommand ProceedCommand { get; private set; }

    #endregion Commands

    #region Events

    public event EventHandler OnDataAssistantApplied;

    #endregion Events

    #region Constructor

    public UsbDOAssistantViewModel() : base()
    {
        // Read here so unit-dependent values exist before Init; Init reads the preference again.
        _isSIUnit = Preferences.Units == (int)Units.SI;
       
        // Each command's can-execute check is false while that command is running, and also false
        // while the command property is still null.
        CancelCommand = new AsyncRelayCommand(CancelClicked, () => CancelCommand?.IsRunning == false);
        SalinityDataFileInfoTappedCommand = new AsyncRelayCommand(
            SalinityDataFileInfoClicked, () => SalinityDataFileInfoTappedCommand?.IsRunning == false);
        PickSalinityFileCommand = new AsyncRelayCommand(async () =>
                await HandlePickFileClicked(FileType.Salinity), () => PickSalinityFileCommand?.IsRunning == false);
        BaroDataFileInfoTappedCommand = new AsyncRelayCommand(
            BaroDataFileInfoClicked, () => BaroDataFileInfoTappedCommand?.IsRunning == false);
        PickBaroFileCommand = new AsyncRelayCommand(async () =>
            await HandlePickFileClicked(FileType.Baro), () => PickBaroFileCommand?.IsRunning == false);
        ProceedCommand = new AsyncRelayCommand(ProceedClicked, () => ProceedCommand?.IsRunning == false);
    }

    #endregion Constructor

    #region Public Methods

    /// <summary>
    /// Releases the option lists and unsubscribes from the picker view model resolved from the
    /// container. The detach only takes effect if the container returns the same instance that
    /// HandlePickFileClicked subscribed to.
    /// </summary>
    public override void OnDisAppearing()
    {
        base.OnDisAppearing();
        BaroCalPointOptions = null;
        CalibrationReadings = null;
        Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>().PickedFileSelected -= Vm_PickedFileSelected;
    }

    /// <summary>
    /// Must run before the dialog is used, since the setters, commands and validation read
    /// BaseHOBOFile, SensorSelectionInfo and the option lists. The DO channel is the first channel
    /// whose Ordinal equals SelectedOrdinal. A channel with no readings makes First() throw when
    /// the date window is read below.
    /// </summary>
    public void Init(SensorSelectionInfo parsedFileInfo)
    {
        _isInitRunning = true;
        _isSIUnit = Preferences.Units == (int)Units.SI;
        SensorSelectionInfo = parsedFileInfo;
        BaseHOBOFile = parsedFileInfo.HOBOParsedFile;
        var doReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;

        // Offers every reading as a calibration point. Example: 500 readings give options with
        // Values 0 to 499, with the start preselected at 0 and the end at 499.
        CreateCalibrationReadingsList(0, doReadings.Count - 1);

        // Order matters: FromEarlier is first and EnteredHere last, because IsBaroPressureEnabled
        // and both option setters fall back to Last().
        BaroCalPointOptions = new ObservableCollection<OptionItem>
        {
            new OptionItem
            {
                Value = (int)BaroCalOption.FromEarlierLabel,
                OptionKey = AppResources.FromEarlierLabel,
                Option = AppResources.FromEarlierLabel
            },
            new OptionItem
            {
                Value = (int)BaroCalOption.EnteredHereLabel,
                OptionKey = AppResources.EnteredHereLabel,
                Option = AppResources.EnteredHereLabel
            },
        };

        // Picked data is reset through the fields rather than the clear methods, so no
        // calibration-list rebuild runs partway through Init.
        _pickedBaroData = null;
        _pickedSalinityData = null;
        _pickedSpecCondData = null;
        _fromDate = doReadings.First().Time;
        _toDate = doReadings.Last().Time;
        // These setters run with _isInitRunning set, so their Validate calls return at once. On a
        // repeated Init the calibration list was just rebuilt in full and no pressure file is
        // held, so any clear triggered here leaves the list as it is.
        IsSalinityAdjustmentEnabled = true;
        SalinityInputType = (int)SalinityInputOption.SalinityValue;
        ShouldUseConstantSalinityValue = false;
        SalinityInputUnit = _isSIUnit ? Salinity.SIUnit : Salinity.USUnit;
        PickedSalinityDataFileName = AppResources.LabelNoFileSelected;
        ErrorMessageForSalinity = string.Empty;
        IsBaroPressureEnabled = true;
        ShouldUseConstantBaroValue = false;
        BaroPressureUnit = _isSIUnit ? Pressure.SIUnit : Pressure.USUnit;
        PickedBaroDataFileName = AppResources.LabelNoFileSelected;
        ErrorMessageForBaro = string.Empty;
        ShouldUseElevation = false;
        ElevationUnit = _isSIUnit ? WaterDepth.SIUnit : WaterDepth.USUnit;
        ErrorMessageForElevation = string.Empty;

        IsFieldCalibrationEnabled = true;
        FieldCalibrationType = (int)FieldCalibrationChoiceType.Percentage;
        IsStartingCalibrationPointEnabled = true;
        // Both points start on FromEarlier, which the setters keep because pressure was just
        // enabled.
        StartBaroCalPointOption = (OptionItem)BaroCalPointOptions.First();
        IsStartCalBaroEntryEnabled = false;
        ErrorMessageForStartingCalPoint = string.Empty;
        IsEndingCalibrationPointEnabled = true;
        EndingBaroCalPointOption = (OptionItem)BaroCalPointOptions.First();
        IsEndingCalBaroEntryEnabled = false;
        ErrorMessageForEndingCalPoint = string.Empty;
        IsReportDataBetweenPointsEnabled = false;

        // Typed inputs start as the text "0". In SI units that is outside the 40 to 110 pressure
        // range, so selecting the constant pressure option shows an error until a value is
        // entered.
        ConstantSalinityValue = "0";
        ConstantBaroPressureValue = "0";
        ConstantElevationValue = "0";
        ConstantStartPointValue = "0";
        ConstantEndPointValue = "0";
        _baroSeriesSource = string.Empty;
        _salinitySeriesSource = string.Empty;
        _specificConductanceSeriesSource = string.Empty;
        _adjDoSeriesSource = string.Empty;
        // Validation is re-enabled only after every field is set. Init does not call Validate, so
        // error texts stay empty until the next validating setter or Proceed.
        _isInitRunning = false;

        ApplicationLogger._LogInfo(this, $"U26 DO data assistant. Base file name {SensorSelectionInfo.BaseFileName}");
        RecordMixpanelEvent("HC_U26_DO_Data_Assistance", "Data File Viewer");
    }
    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Runs Validate with isButtonClicked, which adds the missing-file, point-order and
    /// nothing-selected checks, then runs ApplyDataAssistant off the UI thread. On failure the
    /// error dialog's callback closes the modal and navigates back. On success, closing the page is
    /// left to the handlers of OnDataAssistantApplied.
    /// </summary>
    private async Task ProceedClicked()
    {
        if (Validate(true))
        {
            RecordMixpanelEvent("HC_U26_DO_Data_Assistance_Save", "Data File Viewer");
            // Item1 is the success flag and Item2 the error text, which is empty when an exception
            // was caught.
            var result = await Task.Run(() => ApplyDataAssistant());
            if (result.Item1)
            {
                Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>().PickedFileSelected -= Vm_PickedFileSelected;
                OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                await DialogService.ShowMessage(
                    AppResources.TitleError, AppResources.ErrorApplyingPercentSaturationAssistant,
                    result.Item2, AppResources.ButtonOK, async () =>
                {
                    await NavigationService.RemoveModalPageAsync();
                    await NavigationService.NavigateBack();
                });
            }
        }
    }

    /// <summary>
    /// Validates the current state of the ViewModel.
    /// </summary>
    /// <param name="isButtonClicked">Indicates whether the validation is triggered by a button click.</param>
    /// <returns>True if the validation is successful, otherwise false.</returns>
    public bool Validate(bool isButtonClicked = false)
    {
        // Checks the sections in a fixed order: salinity, then pressure and elevation, then field
        // calibration, then the nothing-selected case. It returns at the first failure, so at most
        // one inline error is set per call. Example: a bad salinity constant together with a bad
        // pressure constant shows only the salinity error.
        if (_isInitRunning)
        {
            return false;
        }
        // Every error text is cleared first, so a field the user has fixed loses its message on
        // the next call.
        ErrorMessageForEndingCalPoint = string.Empty;
        ErrorMessageForStartingCalPoint = string.Empty;
        ErrorMessageForElevation = string.Empty;
        ErrorMessageForBaro = string.Empty;
        ErrorMessageForSalinity = string.Empty;

        //Validate Salinity section
        if (IsSalinityAdjustmentEnabled)
        {
            if (ShouldUseConstantSalinityValue)
            {
                float minSalinityValue = 42; //42 PSU
                float maxSalinityValue = 65000; //65,000 μS/cm
                float SalmAtm = 0; //0 ppt

                // The lower bound is 0 and the upper bound depends on the input type: 0 to 42 for
                // a salinity value, 0 to 65000 for specific conductance, in the entered unit.
                // Example: "50" passes as conductance but fails as salinity.
                float minValBinding = SalinityInputType == (int)SalinityInputOption.SalinityValue ? minSalinityValue : maxSalinityValue;
                if (!IsValueValid(ConstantSalinityValue, SalmAtm, minValBinding))
                {
                    ErrorMessageForSalinity = string.Format(AppResources.ValueBetweenValidationMessage, SalmAtm, minValBinding);
                    return false;
                }
            }
            else if ((_pickedSalinityData == null) & isButtonClicked)
            {
                // A missing file is reported only from Proceed, so toggling options before a file
                // is picked shows no error.
                ErrorMessageForSalinity = AppResources.ErrorSelectDataFile;
                return false;
            }
        }

        //Validate Barometric pressure section
        if (IsBaroPressureEnabled)
        {
            if (ShouldUseConstantBaroValue)
            {
                // The same 40 to 110 SI pressure bounds are converted to US units when those are
                // active, so the message shows limits in the unit the user typed.
                var minBaroPressure = _isSIUnit ? 40f : (float)Pressure.ToUS(40, true);
                var maxBaroPressure = _isSIUnit ? 110f : (float)Pressure.ToUS(110, true);
                if (!IsValueValid(ConstantBaroPressureValue, minBaroPressure, maxBaroPressure))
                {
                    ErrorMessageForBaro = string.Format(AppResources.ValueBetweenValidationMessage, minBaroPressure, maxBaroPressure);
                    return false;
                }
            }
            else if ((_pickedBaroData == null) & isButtonClicked)
            {
                ErrorMessageForBaro = AppResources.ErrorSelectDataFile;
                return false;
            }

            if (ShouldUseElevation)
            {
                // Elevation must lie between -304.8 and 2438.4 in SI water-depth units, converted
                // for US display. The check runs only while pressure adjustment is on.
                var minElevation = -304.8f;
                var maxElevation = 2438.4f;
                var minConvertedElevation = _isSIUnit ? minElevation : (float)WaterDepth.ToUS(minElevation, true);
                var maxConvertedElevation = _isSIUnit ? maxElevation : (float)WaterDepth.ToUS(maxElevation, true);
                if (!IsValueValid(ConstantElevationValue, minConvertedElevation, maxConvertedElevation))
                {
                    ErrorMessageForElevation = string.Format(AppResources.ValueBetweenValidationMessage, minConvertedElevation, maxConvertedElevation);
                    return false;
                }
            }
        }

        //Validate Field calibration section
        if (IsFieldCalibrationEnabled)
        {
            // Pressure-mode point values share the 40 to 110 pressure bounds, and Percentage-mode
            // point values must lie between 0 and 30.
            var minValBinding = _isSIUnit ? 40f : (float)Pressure.ToUS(40, true);
            var maxValBinding = _isSIUnit ? 110f : (float)Pressure.ToUS(110, true);
            var minPercentSat = 0.0f;
            var maxPercentSat = 30.0f;
            var isPercentageForFieldCalibration = FieldCalibrationType == (int)FieldCalibrationChoiceType.Percentage;

            // With calibration on but neither point enabled, Proceed shows a dialog instead of an
            // inline error. The dialog call is not awaited, so Validate returns false while the
            // dialog is still open.
            if (isButtonClicked && !IsStartingCalibrationPointEnabled && !IsEndingCalibrationPointEnabled)
            {
                DialogService.ShowMessage(
                    AppResources.TitleError, AppResources.DODataAssistantFieldCalibrationErrorMessage,
                "", AppResources.ButtonNameOk);
                return false;
            }

            // In Percentage mode the point value is always range-checked. In Pressure mode only
            // EnteredHere uses the typed value, and FromEarlier is refused while pressure
            // adjustment is off.
            if (IsStartingCalibrationPointEnabled)
            {
                if (isPercentageForFieldCalibration)
                {
                    if (!IsValueValid(ConstantStartPointValue, minPercentSat, maxPercentSat))
                    {
                        ErrorMessageForStartingCalPoint = string.Format(AppResources.ValueBetweenValidationMessage, minPercentSat, maxPercentSat);
                        return false;
                    }
                }
                else
                {
                    if (StartBaroCalPointOption != null && (int)StartBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && !IsBaroPressureEnabled)
                    {
                        ErrorMessageForStartingCalPoint = AppResources.DODataAssistantFieldCalibrationBaroErrorMessage;
                        return false;
                    }

                    if (StartBaroCalPointOption != null && (int)StartBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel
                                                        && !IsValueValid(ConstantStartPointValue, minValBinding, maxValBinding))
                    {
                        ErrorMessageForStartingCalPoint = string.Format(AppResources.ValueBetweenValidationMessage, minValBinding, maxValBinding);
                        return false;
                    }
                }
            }

            // Same rules as the starting point, applied to the ending point's option and typed
            // value.
            if (IsEndingCalibrationPointEnabled)
            {
                if (isPercentageForFieldCalibration)
                {
                    if (!IsValueValid(ConstantEndPointValue, minPercentSat, maxPercentSat))
                    {
                        ErrorMessageForEndingCalPoint = string.Format(AppResources.ValueBetweenValidationMessage, minPercentSat, maxPercentSat);
                        return false;
                    }
                }
                else
                {
                    if (EndingBaroCalPointOption != null && (int)EndingBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && !IsBaroPressureEnabled)
                    {
                        ErrorMessageForEndingCalPoint = AppResources.DODataAssistantFieldCalibrationBaroErrorMessage;
                        return false;
                    }

                    if (EndingBaroCalPointOption != null && (int)EndingBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel
                                                         && !IsValueValid(ConstantEndPointValue, minValBinding, maxValBinding))
                    {
                        ErrorMessageForEndingCalPoint = string.Format(AppResources.ValueBetweenValidationMessage, minValBinding, maxValBinding);
                        return false;
                    }
                }
            }

            // The ending point must come after the starting point, or after the first reading when
            // only the ending point is enabled.
            if (isButtonClicked && IsEndingCalibrationPointEnabled &&
                (IsStartingCalibrationPointEnabled
                    ? (int)SelectedEndingCalibrationPoint.Value <= (int)SelectedStartingCalibrationPoint.Value
                    : (int)SelectedEndingCalibrationPoint.Value == 0))
            {
                DialogService.ShowMessage(
                    AppResources.TitleError, AppResources.DODataAssistantFieldCalibrationPointsErrorMessage,
                    "", AppResources.ButtonNameOk);
                return false;
            }
        }

        // Reached only when every enabled section has passed. With all three sections off, Proceed
        // is refused with a dialog.
        if (isButtonClicked && !IsSalinityAdjustmentEnabled && !IsBaroPressureEnabled && !IsFieldCalibrationEnabled)
        {
            DialogService.ShowMessage(
                AppResources.TitleError, AppResources.DODataAssistantNoActionSelectedErrorMessage,
                "", AppResources.ButtonNameOk);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both bounds are inclusive: with min 40 and max 110, "40" and "110" pass while "39.9" and
    /// "abc" fail.
    /// </summary>
    private bool IsValueValid(string bindVal, float min, float max)
    {
        // Unparseable text is rejected.
        return float.TryParse(bindVal, out var floatVal) && floatVal >= min && floatVal <= max;
    }

    /// <summary>
    /// Works out the picker's time window and data type, subscribes to the shared picker view model
    /// and opens it as a popup; the chosen data arrives later in Vm_PickedFileSelected. The window
    /// is reset to the DO channel's full span on each call before any narrowing.
    /// </summary>
    private async Task HandlePickFileClicked(FileType type)
    {
        var doReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
        _fromDate = doReadings.First().Time;
        _toDate = doReadings.Last().Time;
        // Pressure is the default request. A salinity pick asks for salinity or
        // specific-conductance data depending on SalinityInputType, matching the three file types
        // that Vm_PickedFileSelected handles.
        var dataType = DataAssistantType.DOPctSatAssistantForBaro;
        if (type == FileType.Salinity)
        {
            dataType = SalinityInputType == (int)SalinityInputOption.SalinityValue
                ? DataAssistantType.DOPctSatAssistantForSalinity
                : DataAssistantType.DOPctSatAssistantForSpecificConductance;
        }

        // When the other kind of file is already picked, the window shrinks to its overlap with
        // the DO span. Example: DO spans hours 0 to 100 and the salinity file spans hours 30 to
        // 200, so the pressure picker is offered hours 30 to 100.
        if (!ShouldUseConstantBaroValue && type == FileType.Baro && _pickedSalinityData != null)
        {
            var salFromDate = _pickedSalinityData.First().Time;
            var salToDate = _pickedSalinityData.Last().Time;
            var currentRange = new DateRange(_fromDate, _toDate);
            var pickedRange = new DateRange(salFromDate, salToDate);
            var intersectRange = currentRange.Intersect(pickedRange);
            _fromDate = intersectRange.Start;
            _toDate = intersectRange.End;
        }
        else if (!ShouldUseConstantSalinityValue && type == FileType.Salinity && _pickedBaroData != null)
        {
            var barFromDate = _pickedBaroData.First().Time;
            var barToDate = _pickedBaroData.Last().Time;
            var currentRange = new DateRange(_fromDate, _toDate);
            var pickedRange = new DateRange(barFromDate, barToDate);
            var intersectRange = currentRange.Intersect(pickedRange);
            _fromDate = intersectRange.Start;
            _toDate = intersectRange.End;
        }

        var dialogParams = new Tuple<DateTime, DateTime>(_fromDate, _toDate);
        var dvm = Bootstrapper.Container.GetInstance<PickDataFileForDataAssistantViewModel>();
        // Removing before adding keeps a single subscription from this view model, however many
        // times a file is picked.
        dvm.PickedFileSelected -= Vm_PickedFileSelected;
        dvm.PickedFileSelected += Vm_PickedFileSelected;
        await NavigationService.NavigateToAsync<PickDataFileForDataAssistantViewModel>(
            new PickFilePolicy(SensorSelectionInfo.BaseFileName, dataType, dialogParams), DisplayType.Popup);
    }

    /// <summary>
    /// Stores the picked readings under their file type, then narrows the selectable calibration
    /// points to the DO readings inside the overlap with the picked file. Specific-conductance
    /// readings are kept raw and also converted one by one with CalculateSalinity, so later steps
    /// can treat every file input as salinity.
    /// </summary>
    private void Vm_PickedFileSelected(object sender, PickedFileEventArgs e)
    {
        if (e.FileType == FileType.Baro)
        {
            _pickedBaroData = e.PickedData;
            PickedBaroDataFileName = e.FileName;
        }
        else if (e.FileType == FileType.Salinity)
        {
            _pickedSalinityData = e.PickedData;
            PickedSalinityDataFileName = e.FileName;
        }
        else if (e.FileType == FileType.SpecificConductance)
        {
            _pickedSpecCondData = e.PickedData;
            var salFromSpecCondData = new List<IReading>(e.PickedData.Count);
            foreach (var data in e.PickedData)
            {
                salFromSpecCondData.Add(new Reading(data.Time, dataAssistantCalculations.CalculateSalinity(data.Value, 25)));
            }
            _pickedSalinityData = salFromSpecCondData;
            PickedSalinityDataFileName = e.FileName;
        }

        // The DO bounds are the picker window rather than the full channel. When the other file
        // was already picked, the new list therefore covers the overlap of all three series.
        var currentDoBounds = new DateRange(_fromDate, _toDate);
        var pickedFileBounds = new DateRange(e.PickedData.First().Time, e.PickedData.Last().Time);

        ApplicationLogger._LogInfo(this, $"Picked File for Data Assistant. Type of File {e.FileType}");
        ApplicationLogger._LogInfo(this, $"Base File Dates => {currentDoBounds}");
        ApplicationLogger._LogInfo(this, $"Picked File Dates => {pickedFileBounds}");

        // The full channel's times are used so that the indices found match the channel indices
        // stored as option Values.
        var freshDoReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal)
            .Readings.Select(x => x.Time).ToList();

        CreateCalibrationReadingsForTimeOverlap(freshDoReadings, currentDoBounds, pickedFileBounds);
        Validate();
    }

    /// <summary>
    /// Turns the overlap of two ranges into inclusive reading indices. An exact time match is used
    /// as it is; otherwise the start snaps to the nearest later reading and the end to the nearest
    /// earlier one, keeping the range inside the overlap. Example: readings at 0, 10, 20 and 30 min
    /// with an overlap of 5 to 25 min give indices 1 to 2.
    /// </summary>
    private void CreateCalibrationReadingsForTimeOverlap(List<DateTime> freshDoReadings, DateRange currentBounds, DateRange pickedBounds)
    {
        var intersectRange = currentBounds.Intersect(pickedBounds);
        var index1 = -1;
        var index2 = -1;

        if (freshDoReadings.Contains(intersectRange.Start))
        {
            index1 = freshDoReadings.IndexOf(intersectRange.Start);
        }
        else
        {
            // If no reading lies after the start, or before the end, FindClosestDate throws. An
            // overlap that falls between two readings, say 12 to 18 min, gives start 2 and end 1,
            // and so an empty list with no selection.
            var date = FindClosestDate(freshDoReadings, intersectRange.Start, true);
            if (freshDoReadings.Contains(date))
            {
                index1 = freshDoReadings.IndexOf(date);
            }
        }

        if (freshDoReadings.Contains(intersectRange.End))
        {
            index2 = freshDoReadings.IndexOf(intersectRange.End);
        }
        else
        {
            var date = FindClosestDate(freshDoReadings, intersectRange.End, false);
            if (freshDoReadings.Contains(date))
            {
                index2 = freshDoReadings.IndexOf(date);
            }
        }

        if (index1 != -1 && index2 != -1)
        {
            CreateCalibrationReadingsList(index1, index2);
        }
    }

    /// <summary>
    /// Shows the current picker window. In this custom format the slashes and colons are replaced
    /// by the current culture's date and time separators.
    /// </summary>
    private async Task BaroDataFileInfoClicked()
    {
        var addFileDescription = string.Format(AppResources.DataFileInfoDescription,
            _fromDate.ToString("MM/dd/yyyy HH:mm:ss"), _toDate.ToString("MM/dd/yyyy HH:mm:ss"));
        await DialogService.ShowMessage(AppResources.BaroDataFileTitle, AppResources.BaroFilePickInfoForU26Message,
            addFileDescription, AppResources.ButtonNameOk);
    }

    /// <summary>
    /// Title and description follow the input type; the description resource is a format string
    /// that receives the window's start and end.
    /// </summary>
    private async Task SalinityDataFileInfoClicked()
    {
        var isSalinityInputOption = SalinityInputType == (int)SalinityInputOption.SalinityValue;
        var title = isSalinityInputOption ? AppResources.SalinityDataFileTitle : AppResources.SpecificConductanceDataFileTitle;
        var description = isSalinityInputOption
            ? AppResources.SalinityFilePickInfoDescription
            : AppResources.SpecificConductanceFilePickInfoDescription;
        description = string.Format(description, _fromDate.ToString("MM/dd/yyyy HH:mm:ss"), _toDate.ToString("MM/dd/yyyy HH:mm:ss"));
        await DialogService.ShowMessage(title, AppResources.SalinityFilePickInfoForU26Message,
            description, AppResources.ButtonNameOk);
    }

    /// <summary>
    /// Closes the modal without changing the base file; the picker subscription stays until
    /// OnDisAppearing removes it.
    /// </summary>
    private async Task CancelClicked()
    {
        await NavigationService.RemoveModalPageAsync();
    }

    /// <summary>
    /// Builds one option per reading from start to end inclusive, keeping the channel index as
    /// Value, and preselects the first option as the starting point and the last as the ending
    /// point. Example: start 5 and end 7 give three options with Values 5, 6 and 7. When end is
    /// below start, the list is empty and both selections become null.
    /// </summary>
    private void CreateCalibrationReadingsList(int start, int end)
    {
        var doReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
        int index = start;
        var calibrationOptions = new List<OptionItem>(doReadings.Count());
        for (int j = index; j <= end; j++)
        {
            var reading = doReadings[j];
            calibrationOptions.Add(new OptionItem
            {
                Value = j, OptionKey = reading.Time.ToString("MM/dd/yyyy HH:mm:ss") ?? "",
                Option = $"{reading.Time:MM/dd/yyyy HH:mm:ss} [{UtilityMethods.GetMeasurementDisplayValue(DissolvedOxygen, reading.Value, !_isSIUnit, true)}]"
            });
        }

        CalibrationReadings = new ObservableCollection<OptionItem>(calibrationOptions);
        SelectedStartingCalibrationPoint = CalibrationReadings.FirstOrDefault();
        SelectedEndingCalibrationPoint = CalibrationReadings.LastOrDefault();
    }

    /// <summary>
    /// Returns (true, empty) on success. It returns (false, message) when a calibration point has
    /// missing data or a near-zero reference, and (false, empty) after logging any caught
    /// exception. BaseHOBOFile is changed only in the last region, so a failure returned before
    /// that region leaves the file as it was.
    /// </summary>
    private Tuple<bool, string> ApplyDataAssistant()
    {
        try
        {
            // SALMat, PressureAtm and Height start as the constant inputs in SI form. SALMat and
            // PressureAtm are overwritten per reading in the clean-up loop when files are used.
            var SALMat = 0.0;
            var PressureAtm = 0.0;
            var Height = 0.0;
            var isPercentageForFieldCalibration = FieldCalibrationType == (int)FieldCalibrationChoiceType.Percentage;
            // True when the point's value comes from the entry box or the constant pressure:
            // always in Percentage mode, and in Pressure mode for EnteredHere or for FromEarlier
            // with a constant pressure. In Pressure mode the option is read, so a null option
            // throws and the catch reports failure.
            var isStartingBarometricInputChoice = IsFieldCalibrationEnabled && IsStartingCalibrationPointEnabled
                                    && (isPercentageForFieldCalibration ||
                                    ((int)StartBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && ShouldUseConstantBaroValue ||
                                    (int)StartBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel));
            var isEndingBarometricInputChoice = IsFieldCalibrationEnabled && IsEndingCalibrationPointEnabled
                                    && (isPercentageForFieldCalibration ||
                                    ((int)EndingBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && ShouldUseConstantBaroValue ||
                                    (int)EndingBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel));

            var StartBaroAdj = 0.0;
            var EndBaroAdj = 0.0;

            // A constant specific conductance is turned into salinity once here, so every later
            // calculation sees salinity.
            if (IsSalinityAdjustmentEnabled && ShouldUseConstantSalinityValue)
            {
                // For Start/End Point and Compute Salinity values
                _ = double.TryParse(ConstantSalinityValue, out var tempSite);
                SALMat = tempSite;
                if (SalinityInputType == (int)SalinityInputOption.SpecificConductance)
                {
                    SALMat = dataAssistantCalculations.CalculateSalinity(SALMat, 25);
                }
            }

            // The constant pressure is kept in SI; text that does not parse leaves it at 0.
            if (ShouldUseConstantBaroValue)
            {
                if (double.TryParse(ConstantBaroPressureValue, out var tempBaro))
                {
                    PressureAtm = tempBaro;
                    if (!_isSIUnit)
                    {
                        PressureAtm = Pressure.ToSI(PressureAtm, false);
                    }
                }
            }

            // Elevation is converted to SI and then replaced by the result of
            // CalculateBaroHeightAdjustment, which is later subtracted from each pressure
            // expressed in atmospheres.
            if (ShouldUseElevation)
            {
                _ = double.TryParse(ConstantElevationValue, out var temp);
                Height = temp;
                if (!_isSIUnit)
                {
                    Height = WaterDepth.ToSI(Height, false);
                }
                Height = dataAssistantCalculations.CalculateBaroHeightAdjustment(Height);
            }

            // The typed point values are read here. In Pressure mode with FromEarlier and a
            // constant pressure they are replaced by PressureAtm just below.
            if (isStartingBarometricInputChoice)
            {
                if (double.TryParse(ConstantStartPointValue, out var tempStart))
                {
                    StartBaroAdj = tempStart;
                }
            }
            if (isEndingBarometricInputChoice)
            {
                if (double.TryParse(ConstantEndPointValue, out var tempEnd))
                {
                    EndBaroAdj = tempEnd;
                }
            }

            if (IsFieldCalibrationEnabled && IsStartingCalibrationPointEnabled && !isPercentageForFieldCalibration)
            {
                if ((int)StartBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && ShouldUseConstantBaroValue)
                {
                    StartBaroAdj = PressureAtm;
                }

                // Typed pressures are converted to SI so that every pressure reaching
                // CalculateBaroPressureInAtm is in one unit; typed DO values in Percentage mode
                // are left as entered.
                if ((int)StartBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel && !_isSIUnit)
                {
                    StartBaroAdj = Pressure.ToSI(StartBaroAdj, false);
                }
            }

            if (IsFieldCalibrationEnabled && IsEndingCalibrationPointEnabled && !isPercentageForFieldCalibration)
            {
                if ((int)EndingBaroCalPointOption.Value == (int)BaroCalOption.FromEarlierLabel && ShouldUseConstantBaroValue)
                {
                    EndBaroAdj = PressureAtm;
                }

                if ((int)EndingBaroCalPointOption.Value == (int)BaroCalOption.EnteredHereLabel && !_isSIUnit)
                {
                    EndBaroAdj = Pressure.ToSI(EndBaroAdj, false);
                }
            }

            // temperatureData holds the selected DO channel's readings, and temperatureChannelData
            // holds the first Normal temperature channel. Both are indexed with the same reading
            // index, so a shorter temperature channel throws and the call returns failure.
            var temperatureData = BaseHOBOFile.Channels
                .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal && x.DataCatagory == ChannelDataCategory.Normal)
                .Readings;

            var temperatureChannelData = BaseHOBOFile.Channels
                .First(x => x.SensorType == SensorType.Temperature && x.DataCatagory == ChannelDataCategory.Normal)
                .Readings;

            // Works on clones so the original DO readings stay unchanged; the clones are cast to
            // Reading later so their Value can be replaced.
            var adjustedDOList = new List<IReading>(
                temperatureData.Select(x => (IReading)((ICloneable)x).Clone()));

            IList<IReading> salinityDataList = new List<IReading>();
            IList<IReading> salinityDataListSpecCond = new List<IReading>();
            IList<IReading> barometricDataList = new List<IReading>();
            IList<IReading> pctSatDataList = new List<IReading>();
            // One drift factor per DO reading, zero unless field calibration fills it in. A factor
            // f later scales that reading's DO by (1 - f).
            var startingCalibrationFactor = new double[temperatureData.Count];



            // IMPORTANT NOTE:  We are not bounding outside data to the measurement event dates here,
            // because outside logger files don't necessarily begin and end exactly at the DO logger
            // times, and ultimately any data from an outside source that does happen to fall within
            // the proper date range will be used in the ensuing calculation.


            #region Salinity/SpecificConductance adjustment

            if (IsSalinityAdjustmentEnabled)
            {
                // A constant yields one reading per DO time carrying SALMat. Its description, the
                // constant plus its unit, goes to the salinity or the specific-conductance series
                // depending on the input type.
                if (ShouldUseConstantSalinityValue)
                {
                    if (SalinityInputType == (int)SalinityInputOption.SalinityValue)
                    {
                        _salinitySeriesSource = string.Format(
                            AppResources.DataSourceConstSalinityValMessage,
                            ConstantSalinityValue + " " + SalinityInputUnit);
                    }
                    else
                    {
                        _specificConductanceSeriesSource = string.Format(AppResources.DataSourceConstSpecConductanceValMessage, ConstantSalinityValue + " " + SalinityInputUnit);
                    }
                    foreach (var temp in temperatureData)
                    {
                        salinityDataList.Add(new Reading(temp.Time, SALMat));
                    }
                }
                else
                {
                    // With a file, both descriptions name the picked file, and salinity is
                    // interpolated at each DO time.
                    _salinitySeriesSource = _specificConductanceSeriesSource =
                        string.Format(AppResources.DataSourceExternalFileMessage, PickedSalinityDataFileName);

                    foreach (var temp in temperatureData)
                    {
                        // Interpolate Salinity
                        var index = FindNearestIndex(_pickedSalinityData, temp.Time);
                        // The neighbours are the readings at index - 1 and index, clamped into the
                        // list. A first neighbour after the DO time or a second one before it is
                        // set to null, and a NaN result leaves that time out, so the series can be
                        // shorter than the DO channel.
                        IReading prIndex1 = _pickedSalinityData[Math.Max(0, index - 1)];
                        IReading prIndex2 = _pickedSalinityData[Math.Min(_pickedSalinityData.Count - 1, index)];
                        if (prIndex1.Time > temp.Time)
                        {
                            //If it is palced 1st
                            prIndex1 = null;
                        }
                        if (prIndex2.Time < temp.Time)
                        {
                            //If it is palced last
                            prIndex2 = null;
                        }
                        // If we are before the start of the salinity data, or after the end, leave values as empty.
                        var salinityInterpolation = GetInterpolatedData(temp, prIndex1, prIndex2);
                        if (!Double.IsNaN(salinityInterpolation))
                        {
                            salinityDataList.Add(new Reading(temp.Time, salinityInterpolation));
                        }

                        // Interpolate Specific Conductance
                        if (SalinityInputType == (int)SalinityInputOption.SpecificConductance)
                        {
                            // Raw specific conductance is interpolated the same way into its own
                            // series, which becomes the output channel when conductance came from
                            // a file.
                            index = FindNearestIndex(_pickedSpecCondData, temp.Time);
                            prIndex1 = _pickedSpecCondData[Math.Max(0, index - 1)];
                            prIndex2 = _pickedSpecCondData[Math.Min(_pickedSpecCondData.Count - 1, index)];
                            if (prIndex1.Time > temp.Time)
                            {
                                //If it is palced 1st
                                prIndex1 = null;
                            }
                            if (prIndex2.Time < temp.Time)
                            {
                                //If it is palced last
                                prIndex2 = null;
                            }
                            // If we are before the start of the specific conductance data, or after the end, leave values as empty.
                            var specCondInterpolation = GetInterpolatedData(temp, prIndex1, prIndex2);

                            if (!Double.IsNaN(specCondInterpolation))
                            {
                                salinityDataListSpecCond.Add(new Reading(temp.Time,
                                    specCondInterpolation));
                            }
                        }
                    }
                }
            }
            else
            {
                // With salinity adjustment off, a zero-salinity reading is still added for every
                // DO time.
                foreach (var temp in temperatureData)
                {
                    salinityDataList.Add(new Reading(temp.Time, 0));
                }
            }
            #endregion Salinity/Specific Conductance adjustment

            #region Baro adjustment
            if (IsBaroPressureEnabled)
            {
                // A constant pressure yields one SI reading per DO time, and its description names
                // the typed value with its unit.
                if (ShouldUseConstantBaroValue)
                {
                    _baroSeriesSource = string.Format(
                        AppResources.DataSourceConstBaroValMessage,
                        ConstantBaroPressureValue + " " + BaroPressureUnit);
                    foreach (var temp in temperatureData)
                    {
                        barometricDataList.Add(new Reading(temp.Time, PressureAtm));
                    }
                }
                else
                {
                    _baroSeriesSource = string.Format(
                        AppResources.DataSourceExternalFileMessage, PickedBaroDataFileName);

                    // Pressure from a file is interpolated with the same neighbour rule as
                    // salinity, so DO times outside the file get no pressure reading.
                    foreach (var temp in temperatureData)
                    {
                        // Interpolate
                        var index = FindNearestIndex(_pickedBaroData, temp.Time);
                        IReading prIndex1 = _pickedBaroData[Math.Max(0, index - 1)];
                        IReading prIndex2 = _pickedBaroData[Math.Min(_pickedBaroData.Count - 1, index)];

                        if (prIndex1.Time > temp.Time)
                        {
                            //If it is palced 1st
                            prIndex1 = null;
                        }
                        if (prIndex2.Time < temp.Time)
                        {
                            //If it is palced last
                            prIndex2 = null;
                        }

                        // If we are before the start of the pressure data, or after the end, leave values as empty.
                        var interpolation = GetInterpolatedData(temp, prIndex1, prIndex2);
                        if (!Double.IsNaN(interpolation))
                        {
                            barometricDataList.Add(new Reading(temp.Time, interpolation));
                        }
                    }
                }
            }
            else
            {
                foreach (var temp in temperatureData)
                {
                    barometricDataList.Add(new Reading(temp.Time, 1));
                }
            }
            #endregion Baro adjustment

            #region Field Calibration
            if (IsFieldCalibrationEnabled)
            {
                // arg1 and arg2 are the drift factors measured at the starting and ending points.
                // sal and sel are the chosen readings' channel indices taken from the option
                // Values.
                var arg1 = 0.0;
                var arg2 = 0.0;
                var sal = (int)SelectedStartingCalibrationPoint.Value;
                var sel = (int)SelectedEndingCalibrationPoint.Value;

                // The adjusted-DO description is rebuilt on each run and then extended with one
                // line per enabled point.
                _adjDoSeriesSource = AppResources.FieldCalibrationLabel + " " + (isPercentageForFieldCalibration
                                         ? AppResources.U26DataAssistantPerformFieldCalibOption1
                                         : AppResources.U26DataAssistantPerformFieldCalibOption2) + "\n";


                if (IsStartingCalibrationPointEnabled)
                {
                    // DO and temperature at the chosen reading; a US temperature is converted to
                    // SI first. A missing DO or temperature ends the call with an error message.
                    var startRefReading = temperatureData[sal];
                    var startRefDO = startRefReading.Value;
                    var startRefTemp = temperatureChannelData[sal].Value;
                    if (!_isSIUnit)
                    {
                        startRefTemp = Temperature.ToSI(startRefTemp, false);
                    }

                    _adjDoSeriesSource += AppResources.StartingCalibPointMessage + ": " +
                                           SelectedStartingCalibrationPoint.Option + "\n";

                    if (dataAssistantCalculations.IsMissingValue(startRefDO) || dataAssistantCalculations.IsMissingValue(startRefTemp))
                    {
                        return new Tuple<bool, string>(false, AppResources.StartingCalibPointMeasurementInvalidMessage);
                    }

                    // The logged DO times the salinity correction factor is compared with the
                    // typed reference DO, and arg1 is the fraction by which it exceeds that
                    // reference. Example: a corrected DO of 8.0 and a typed 7.6 give arg1 = (8.0 -
                    // 7.6) / 8.0 = 0.05.
                    if (isPercentageForFieldCalibration)
                    {
                        // Use the corresponding salinity reading, or assume salinity data value if none exists
                        var startRefSal = SALMat;
                        if (!ShouldUseConstantSalinityValue)
                        {
                            // First throws when interpolation left this reading's time out of the
                            // salinity series; the catch then reports failure with an empty
                            // message.
                            startRefSal = salinityDataList.First(x => x.Time == startRefReading.Time).Value;
                            if (double.IsNaN(startRefSal))
                            {
                                return new Tuple<bool, string>(false, AppResources.StartingCalibPointNoSalinityDataMessage);
                            }
                        }
                        _adjDoSeriesSource += $"{AppResources.DOAssistantCalibPointAdjDoMeterValMessage}" +
                                               $"{StartBaroAdj} {DissolvedOxygen.SIUnit}\n";
                        var startRefAtmPresssure = dataAssistantCalculations.CalculateSalinityCorrectionFactor(startRefSal, startRefTemp);
                        var startRefPctSat = startRefDO * startRefAtmPresssure;
                        if (startRefPctSat < 0.000001)
                        {
                            return new Tuple<bool, string>(false, AppResources.StartingCalibPointValue0Message);
                        }
                        arg1 = (startRefPctSat - StartBaroAdj) / startRefPctSat;
                    }
                    else
                    {
                        // The pressure is the typed or constant value, otherwise the series value
                        // at this time, otherwise 1.0 when pressure is off. Typed and series
                        // values pass through CalculateBaroPressureInAtm less Height, while 1.0 is
                        // used as it is. arg1 is the fraction by which the logged DO exceeds the
                        // saturated DO. Example: logged 9.0 against saturated 8.1 gives 0.1.
                        if (isStartingBarometricInputChoice)
                        {
                            _adjDoSeriesSource += AppResources.DOAssistantCalibPointAdjBaroValMessage + UtilityMethods.GetMeasurementDisplayValue(Pressure, StartBaroAdj, !_isSIUnit, true) + "\n";
                            StartBaroAdj = dataAssistantCalculations.CalculateBaroPressureInAtm(StartBaroAdj);
                            StartBaroAdj = StartBaroAdj - Height;
                        } 
                        else if (IsBaroPressureEnabled)
                        {
                            StartBaroAdj = barometricDataList.First(x => x.Time == startRefReading.Time).Value;
                            if (double.IsNaN(StartBaroAdj))
                            {
                                return new Tuple<bool, string>(false, AppResources.StartingCalibPointNoBaroDataMessage);
                            }
                            _adjDoSeriesSource += AppResources.DOAssistantCalibPointAdjBaroValMessage + UtilityMethods.GetMeasurementDisplayValue(Pressure, StartBaroAdj, !_isSIUnit, true) + "\n";
                            StartBaroAdj = dataAssistantCalculations.CalculateBaroPressureInAtm(StartBaroAdj);
                            StartBaroAdj = StartBaroAdj - Height;
                        }
                        else
                        {
                            StartBaroAdj = 1.0;
                        }
                        var startRefSatDo = dataAssistantCalculations.CalculateDO100PercentSaturation(startRefTemp, StartBaroAdj, 1);
                        if (startRefSatDo < 0.000001)
                        {
                            return new Tuple<bool, string>(false, AppResources.StartingCalibPointValue0Message);
                        }
                        arg1 = (startRefDO - startRefSatDo) / startRefDO;
                    }
                }


                // Mirrors the starting-point steps, using sel, EndBaroAdj and arg2 for the ending
                // point.
                if (IsEndingCalibrationPointEnabled)
                {
                    var endRefReading = temperatureData[sel];
                    var endRefDO = endRefReading.Value;
                    var endRefTemp = temperatureChannelData[sel].Value;
                    if (!_isSIUnit)
                    {
                        endRefTemp = Temperature.ToSI(endRefTemp, false);
                    }

                    _adjDoSeriesSource += AppResources.EndingCalibPointMessage + ": " +
                                           SelectedEndingCalibrationPoint.Option + "\n";

                    if (dataAssistantCalculations.IsMissingValue(endRefDO) || dataAssistantCalculations.IsMissingValue(endRefTemp))
                    {
                        return new Tuple<bool, string>(false, AppResources.EndingCalibPointMeasurementInvalidMessage);
                    }

                    if (isPercentageForFieldCalibration)
                    {
                        // Use the corresponding salinity reading, or assume salinity data value if none exists
                        var endRefSal = SALMat;
                        if (!ShouldUseConstantSalinityValue)
                        {
                            endRefSal = salinityDataList.First(x => x.Time == endRefReading.Time).Value;
                            if (double.IsNaN(endRefSal))
                            {
                                return new Tuple<bool, string>(false, AppResources.EndingCalibPointNoSalinityDataMessage);
                            }
                        }
                        _adjDoSeriesSource += $"{AppResources.DOAssistantCalibPointAdjDoMeterValMessage}" +
                                               $"{EndBaroAdj} {DissolvedOxygen.SIUnit}";
                        var endRefAtmPresssure = dataAssistantCalculations.CalculateSalinityCorrectionFactor(endRefSal, endRefTemp);
                        var endRefPctSat = (endRefDO * endRefAtmPresssure);
                        if (endRefPctSat < 0.000001)
                        {
                            return new Tuple<bool, string>(false, AppResources.EndingCalibPointValue0Message);
                        }
                        arg2 = (endRefPctSat - EndBaroAdj) / endRefPctSat;
                    }
                    else
                    {
                        if (isEndingBarometricInputChoice)
                        {

                            _adjDoSeriesSource += AppResources.DOAssistantCalibPointAdjBaroValMessage + UtilityMethods.GetMeasurementDisplayValue(Pressure, EndBaroAdj, !_isSIUnit, true);
                            EndBaroAdj = dataAssistantCalculations.CalculateBaroPressureInAtm(EndBaroAdj);
                            EndBaroAdj = EndBaroAdj - Height;
                        } 
                        else if (IsBaroPressureEnabled)
                        {
                            EndBaroAdj = barometricDataList.First(x => x.Time == endRefReading.Time).Value;

                            if (double.IsNaN(StartBaroAdj))
                            {
                                return new Tuple<bool, string>(false, AppResources.EndingCalibPointNoBaroDataMessage);
                            }

                            _adjDoSeriesSource += AppResources.DOAssistantCalibPointAdjBaroValMessage + UtilityMethods.GetMeasurementDisplayValue(Pressure, EndBaroAdj, !_isSIUnit, true);
                            EndBaroAdj = dataAssistantCalculations.CalculateBaroPressureInAtm(EndBaroAdj);
                            EndBaroAdj = EndBaroAdj - Height;
                        }
                        else
                        {
                            EndBaroAdj = 1.0;
                        }
                        var endRefSatDo = dataAssistantCalculations.CalculateDO100PercentSaturation(endRefTemp, EndBaroAdj, 1);
                        if (endRefSatDo < 0.000001)
                        {
                            return new Tuple<bool, string>(false, AppResources.EndingCalibPointValue0Message);
                        }
                        arg2 = (endRefDO - endRefSatDo) / endRefDO;
                    }
                }

                //Final calculation starts here
                if (IsStartingCalibrationPointEnabled && IsEndingCalibrationPointEnabled)
                {
                    // Drift factor is interpolated linearly by reading index between the two
                    // points. Example: sal=10, sel=20, arg1=0.02, arg2=0.06 gives slope 0.004, so
                    // index 15 gets 0.04. Readings before sal keep arg1 and readings after sel
                    // keep arg2. Validation keeps sel after sal, so the divisor is never zero.
                    var slope = (arg2 - arg1) / (sel - sal);


                    for (int i = 0; i < sal; i++)
                    {
                        startingCalibrationFactor[i] = arg1;
                    }

                    for (int i = sal; i <= sel; i++)
                    {
                        startingCalibrationFactor[i] = slope * (i - sal) + arg1;
                    }

                    for (int i = (sel + 1); i < startingCalibrationFactor.Length; i++)
                    {
                        startingCalibrationFactor[i] = arg2;
                    }
                }
                else if (IsStartingCalibrationPointEnabled)
                {
                    // With only a starting point, every reading gets the same factor, arg1.
                    for (int i = 0; i < startingCalibrationFactor.Length; i++)
                    {
                        startingCalibrationFactor[i] = arg1;
                    }
                }
                else if (IsEndingCalibrationPointEnabled)
                {
                    // With only an ending point, the factor ramps from 0 at index 0 up to arg2 at
                    // sel and keeps growing past it. Example: sel=50, arg2=0.1 gives 0.002 per
                    // reading, so index 100 gets 0.2. Validation keeps sel above 0.
                    var slope = (arg2 - 0.0) / sel;
                    for (int i = 0; i < startingCalibrationFactor.Length; i++)
                    {
                        startingCalibrationFactor[i] = slope * i + 0.0;
                    }
                }

                // Applies each reading's factor to its cloned DO value, and a missing DO becomes
                // NaN. Example: DO 8.0 with a factor of 0.05 becomes 7.6.
                for (var index = 0; index < temperatureData.Count; index++)
                {
                    var doReading = temperatureData[index];
                    var newVal = dataAssistantCalculations.IsMissingValue(doReading.Value) ?
                                Double.NaN : ((1 - startingCalibrationFactor[index]) * doReading.Value);

                    ((Reading)adjustedDOList[index]).Value = newVal;
                }
            }
            #endregion Field Calibration

            #region Data Clean Up After Field Calibration
            // Each reading then gets the salinity correction and, with pressure on, a
            // percent-saturation value. A reading with no salinity at its time skips the rest of
            // the loop, so it keeps its drift-corrected DO and gets no percent-saturation reading.
            for (var i = 0; i < adjustedDOList.Count; i++)
            {
                var adjustedDO = (Reading)adjustedDOList[i];
                var tempVal = temperatureChannelData[i].Value;
                if (!_isSIUnit)
                {
                    tempVal = Temperature.ToSI(tempVal, false);
                }

                if (IsSalinityAdjustmentEnabled)
                {
                    if (!ShouldUseConstantSalinityValue)
                    {
                        // With a salinity file, SALMat is replaced by the value at this reading's
                        // time, or NaN when interpolation left that time out.
                        SALMat = salinityDataList.FirstOrDefault(x => x.Time == adjustedDO.Time)?.Value ?? double.NaN;
                    }

                    if (dataAssistantCalculations.IsMissingValue(SALMat))
                    {
                        continue;
                    }

                    // Correct the Dissolved Oxygen value by Salinity Adjustment
                    if (dataAssistantCalculations.IsMissingValue(adjustedDO.Value) || dataAssistantCalculations.IsMissingValue(tempVal))
                    {
                        adjustedDO.Value = double.NaN;
                    }
                    else
                    {
                        // The DO is multiplied by the salinity correction factor for this salinity
                        // and temperature.
                        adjustedDO.Value = adjustedDO.Value * dataAssistantCalculations.CalculateSalinityCorrectionFactor(SALMat, tempVal);
                    }
                }
                if (IsBaroPressureEnabled)
                {
                    var finalPctSat = double.NaN;
                    if (!ShouldUseConstantBaroValue)
                    {
                        // With a pressure file, PressureAtm is replaced by the value at this time.
                        // A time with no pressure adds no percent-saturation reading, because the
                        // add below sits inside the missing-value check.
                        PressureAtm = barometricDataList.FirstOrDefault(x => x.Time == adjustedDO.Time)?.Value ?? double.NaN;
                    }

                    if (!dataAssistantCalculations.IsMissingValue(PressureAtm))
                    {
                        if (dataAssistantCalculations.IsMissingValue(adjustedDO.Value) || dataAssistantCalculations.IsMissingValue(tempVal)
                            || dataAssistantCalculations.IsMissingValue(SALMat))
                        {
                            finalPctSat = double.NaN;
                        }
                        else
                        {
                            // Percent saturation is the adjusted DO divided by the saturated DO
                            // times 100. The saturated DO uses temperature, pressure in
                            // atmospheres less Height, and the salinity factor. Example: 7.2
                            // against 8.0 gives 90, and a saturated DO near zero gives NaN.
                            var barVal = dataAssistantCalculations.CalculateBaroPressureInAtm(PressureAtm) - Height;
                            var SALAtm = dataAssistantCalculations.CalculateSalinityCorrectionFactor(SALMat, tempVal);
                            finalPctSat = dataAssistantCalculations.CalculateDO100PercentSaturation(tempVal, barVal, SALAtm);
                            if (finalPctSat < 0.000001)
                            {
                                finalPctSat = double.NaN;
                            }
                            else
                            {
                                finalPctSat = (adjustedDO.Value / finalPctSat) * 100;
                            }
                        }
                        pctSatDataList.Add(new Reading(adjustedDO.Time, finalPctSat));
                    }
                }
            }
            #endregion


            #region  Report Data between calibration points


            if (IsReportDataBetweenPointsEnabled)
            {
                // A disabled point falls back to the first or last option in CalibrationReadings,
                // which may already be narrowed to a file overlap. The option Values are channel
                // indices, so they index the DO readings directly.
                var startIndex = (int)CalibrationReadings.FirstOrDefault().Value;
                var endindex = (int)CalibrationReadings.LastOrDefault().Value;
                if(IsStartingCalibrationPointEnabled)
                {
                    startIndex = (int)SelectedStartingCalibrationPoint.Value;
                }
                if(IsEndingCalibrationPointEnabled)
                {
                    endindex = (int)SelectedEndingCalibrationPoint.Value;
                }
                var startDate = temperatureData[startIndex].Time;
                var endDate = temperatureData[endindex].Time;

                // Remove non-drift-corrected dissolved oxygen values that were read before the Starting measurement event
                // and non-drift-corrected dissolved oxygen values that were read after the Ending measurement event
                adjustedDOList = adjustedDOList.Where(x => x.Time >= startDate && x.Time <= endDate).ToList();

                if (IsSalinityAdjustmentEnabled)
                {
                    // Clip the salinity or specific conductance data to the events
                    if (SalinityInputType == (int)SalinityInputOption.SalinityValue || ShouldUseConstantSalinityValue)
                    {
                        // A constant specific conductance is later written from salinityDataList,
                        // so that list is the one clipped in the constant case.
                        salinityDataList =
                            salinityDataList.Where(x => x.Time >= startDate && x.Time <= endDate).ToList();
                    }
                    else
                    {
                        salinityDataListSpecCond =
                            salinityDataListSpecCond.Where(x => x.Time >= startDate && x.Time <= endDate).ToList();
                    }
                }


                if (IsBaroPressureEnabled)
                {

                    // Clip the barometric and percent saturation data to the events
                    barometricDataList =
                        barometricDataList.Where(x => x.Time >= startDate && x.Time <= endDate).ToList();
                    // Percent saturation is clipped along with pressure, since both are written
                    // only while pressure adjustment is on.
                    pctSatDataList = pctSatDataList.Where(x => x.Time >= startDate && x.Time <= endDate).ToList();
                }
            }

            #endregion Report Data between calibration points

            #region Update in the Base DO Object


            // Update the original HOBO file instance with the new calculations.

            BaseHOBOFile.Channels.RemoveAll(x => x.IsExternal);
            // Together with the RemoveAll just above, this drops the external channels and ports
            // from an earlier run, so repeated runs replace the derived series instead of adding
            // more. Each port's channel properties are removed before the port entry itself.
            var portsToRemove = ((IProperties)BaseHOBOFile.Device.Properties).SensorPorts.Where(x => x.Value.PortType == SensorPortType.External)
                .Select(x => ((IDeviceProperty)x).PropertyName).ToList();

            foreach (var port in portsToRemove)
            {
                BaseHOBOFile.Device.Properties.Channels.RemoveAll(x => x.Value.SensorPort == port);
                ((IDictionary<string, IDeviceProperty>)BaseHOBOFile.Device.Properties).Remove(port);
            }

            // Each new channel takes the ordinal after the highest ordinal in the device's channel
            // properties and a data ordinal one past the current channel count. Every channel is
            // registered before the next is built, so ordinals keep rising in creation order.
            var adjustedDOChannel = CreateParsedChannel(
                "DissolvedOxygenSensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels).Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
            adjustedDOChannel.Readings = new ObservableRangeCollection<IReading>(adjustedDOList);
            ((Channel)adjustedDOChannel.AssociatedChannel).ChannelName = AppResources.DataAssistantTypeAdjustedDO;
            // The adjusted DO channel is always added. Salinity or conductance channels follow
            // only with salinity adjustment on, and pressure and percent-saturation channels only
            // with pressure on.
            BaseHOBOFile.Channels.Add(adjustedDOChannel);
            var adjDoProp = DevicePropertyBuilder.Build<IChannel>(
                $"Channel{adjustedDOChannel.AssociatedChannel.ChannelId}", adjustedDOChannel.AssociatedChannel);
            UtilityMethods.AddToProperties(BaseHOBOFile.Device, adjDoProp);

            if (IsSalinityAdjustmentEnabled)
            {
                if (SalinityInputType == (int)SalinityInputOption.SalinityValue)
                {
                    var salinityChannel = CreateParsedChannel(
                        "PracticalSalinitySensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels).Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
                    salinityChannel.Readings = new ObservableRangeCollection<IReading>(salinityDataList);
                    BaseHOBOFile.Channels.Add(salinityChannel);
                    var salProp = DevicePropertyBuilder.Build<IChannel>(
                        $"Channel{salinityChannel.AssociatedChannel.ChannelId}", salinityChannel.AssociatedChannel);
                    UtilityMethods.AddToProperties(BaseHOBOFile.Device, salProp);
                }
                else
                {
                    var specCondChannel = CreateParsedChannel(
                        "SpecificConductivitySensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels).Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
                    // With a constant conductance, the typed text is parsed again and written over
                    // the salinity readings, so the channel holds the conductance as entered
                    // rather than the derived salinity. double.Parse throws on text it cannot
                    // read, and the catch reports that as a failure.
                    if (ShouldUseConstantSalinityValue)
                    {
                        var value = double.Parse(ConstantSalinityValue);
                        foreach (var reading in salinityDataList)
                        {
                            ((Reading)reading).Value = value;
                        }
                        specCondChannel.Readings = new ObservableRangeCollection<IReading>(salinityDataList);
                    }
                    else
                    {
                        specCondChannel.Readings = new ObservableRangeCollection<IReading>(salinityDataListSpecCond);
                    }
                    BaseHOBOFile.Channels.Add(specCondChannel);
                    var sc = DevicePropertyBuilder.Build<IChannel>(
                        $"Channel{specCondChannel.AssociatedChannel.ChannelId}", specCondChannel.AssociatedChannel);
                    UtilityMethods.AddToProperties(BaseHOBOFile.Device, sc);
                }
            }

            if (IsBaroPressureEnabled)
            {
                var baroPressureChannel = CreateParsedChannel(
                    "BarometricPressureSensor2C_32bit", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels).Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
                // Pressures stay in SI throughout the calculation and are converted to US units
                // here, in place, when those units are active.
                if (!_isSIUnit)
                {
                    foreach (var reading in barometricDataList)
                    {
                        ((Reading)reading).Value = Pressure.ToUS(reading.Value, false);
                    }
                }

                baroPressureChannel.Readings = new ObservableRangeCollection<IReading>(barometricDataList);
                BaseHOBOFile.Channels.Add(baroPressureChannel);
                var baroProp = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{baroPressureChannel.AssociatedChannel.ChannelId}", baroPressureChannel.AssociatedChannel);
                UtilityMethods.AddToProperties(BaseHOBOFile.Device, baroProp);

                var pctSatChannel = CreateParsedChannel(
                    "PercentSaturationSensor", (byte)(UtilityMethods.GetOrderedChannelsByOrdinal(BaseHOBOFile.Device.Properties.Channels).Last().Ordinal + 1), BaseHOBOFile.Channels.Count + 1);
                pctSatChannel.Readings = new ObservableRangeCollection<IReading>(pctSatDataList);
                BaseHOBOFile.Channels.Add(pctSatChannel);
                var pctProp = DevicePropertyBuilder.Build<IChannel>(
                    $"Channel{pctSatChannel.AssociatedChannel.ChannelId}", pctSatChannel.AssociatedChannel);
                UtilityMethods.AddToProperties(BaseHOBOFile.Device, pctProp);
            }

            #endregion Update in the Base DO Object
        }
        catch (Exception e)
        {
            // Logs the message and stack trace. The empty message makes the caller's error dialog
            // show no detail text.
            ApplicationLogger._LogError(this, $"Error while Applying data assistant for U26. {e.Message}\n {e.StackTrace}", "");
            return new Tuple<bool, string>(false, string.Empty);
        }
        return new Tuple<bool, string>(true, String.Empty);
    }

    /// <summary>
    /// Drops picked salinity and conductance data. If the calibration list was narrowed, it is
    /// widened again: to the overlap with a still-picked pressure file, or else to all readings.
    /// Example: 500 readings narrowed to indices 100 to 300 with no pressure file go back to 0 to
    /// 499.
    /// </summary>
    private void ClearSalinityDataFile()
    {
        _pickedSalinityData = null;
        _pickedSpecCondData = null;
        PickedSalinityDataFileName = AppResources.LabelNoFileSelected;
        var doReadings = BaseHOBOFile.Channels
           .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
        if ((int)CalibrationReadings.First().Value != 0 ||
            (int)CalibrationReadings.Last().Value != doReadings.Count - 1)
        {
            //If user had previously cropped the readings and then switched
            if (_pickedBaroData != null)
            {
                var currentDoDateRange = new DateRange(doReadings.First().Time, doReadings.Last().Time);
                var pickedBaroFileDateRange = new DateRange(_pickedBaroData.First().Time, _pickedBaroData.Last().Time);
                var freshDoReadings = doReadings.Select(x => x.Time).ToList();

                CreateCalibrationReadingsForTimeOverlap(freshDoReadings, currentDoDateRange, pickedBaroFileDateRange);
            }
            else //If user had completely reset the readings.
            {
                CreateCalibrationReadingsList(0, doReadings.Count - 1);
            }
        }
    }

    /// <summary>
    /// Same as ClearSalinityDataFile with the two files' roles swapped: a remaining salinity file
    /// still limits the rebuilt calibration list.
    /// </summary>
    private void ClearBaroDataFile()
    {
        _pickedBaroData = null;
        PickedBaroDataFileName = AppResources.LabelNoFileSelected;
        var doReadings = BaseHOBOFile.Channels
            .First(x => x.Ordinal == SensorSelectionInfo.SelectedOrdinal).Readings;
        if ((int)CalibrationReadings.First().Value != 0 ||
            (int)CalibrationReadings.Last().Value != doReadings.Count - 1)
        {
            //If user had previously cropped the readings and then switched
            if (_pickedSalinityData != null)
            {
                var currentDoDateRange = new DateRange(doReadings.First().Time, doReadings.Last().Time);
                var pickedPrFileDateRange = new DateRange(_pickedSalinityData.First().Time, _pickedSalinityData.Last().Time);
                var freshDoReadings = doReadings.Select(x => x.Time).ToList();

                CreateCalibrationReadingsForTimeOverlap(freshDoReadings, currentDoDateRange, pickedPrFileDateRange);
            }
            else
            {
                CreateCalibrationReadingsList(0, doReadings.Count - 1);
            }
        }
    }

    /// <summary>
    /// Finds the closest DateTime value from the given list based on proximity to the target date.
    /// </summary>
    private DateTime FindClosestDate(List<DateTime> dateList, DateTime targetDate, bool shouldBeAhead)
    {
        // The target itself is excluded. shouldBeAhead picks the earliest later date, and
        // otherwise the latest earlier date is returned. Example: dates 0, 10 and 20 with target
        // 15 give 20 ahead and 10 behind. With no date on the chosen side, First throws
        // InvalidOperationException.
        if (shouldBeAhead)
        {
            return dateList.Where(date => date > targetDate).OrderBy(date => Math.Abs((date - targetDate).Ticks)).First();
        }
        return dateList.Where(date => date < targetDate).OrderBy(date => Math.Abs((date - targetDate).Ticks)).First();
    }
    #endregion Private Methods

    #region Data Assistant Property Creation

    /// <summary>
    /// Builds an enabled, visible external channel from the sensor table entry for the given sensor
    /// name. Its SensorPort is the port name that CreatePctSatChannelSourceString returns after
    /// storing the description text on that port. A sensor name outside the five cases leaves the
    /// port name empty.
    /// </summary>
    private ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal)
    {
        var source = string.Empty;
        switch (sensorName)
        {
            case "BarometricPressureSensor2C_32bit":
                source = CreatePctSatChannelSourceString(ExternalSourceType.Barometric);
                break;

            case "PracticalSalinitySensor":
                source = CreatePctSatChannelSourceString(ExternalSourceType.Salinity);
                break;

            case "PercentSaturationSensor":
                source = CreatePctSatChannelSourceString(ExternalSourceType.PercentSaturation);
                break;

            case "DissolvedOxygenSensor":
                source = CreatePctSatChannelSourceString(ExternalSourceType.AdjustedDO);
                break;

            case "SpecificConductivitySensor":
                source = CreatePctSatChannelSourceString(ExternalSourceType.SpecificConductance);
                break;
        }

        var (sensorSpec, chSpec, xfer) = SensorTable.Instance[(10240, sensorName)];

        var channel = (Channel)UtilityMethods.CreateChannel(sensorName, 10240);
        channel.Ordinal = ordinal;
        channel.Order = channel.ChannelId = ordinal;
        channel.ConfiguredSensorId = sensorSpec.SID;
        channel.SensorSpec = sensorSpec;
        channel.ChannelSpec = chSpec;
        channel.Xfer = xfer;
        channel.DefaultVisible = channel.IsLoggingEnabled = channel.ChannelEnabled = true;
        channel.Type = string.Empty;
        channel.SensorPort = source;
        channel.DependentOn = Array.Empty<int>();
        var parsedChannel = new ParsedChannel(channel)
        {
            DataOrdinal = dataOrdinal,
            BitSize = channel.ChannelSpec.DataBitSize,
            ChannelName = SensorLabels.STRING[(int)sensorSpec.SensorType],
            DataCatagory = ChannelDataCategory.Normal,
            IsExternal = true,
            IsDerived = false
        };
        parsedChannel.SetChannelUnits(channel.Unit.SIUnit);
        return parsedChannel;
    }

    /// <summary>
    /// Builds the description for one output series from the source texts set during
    /// ApplyDataAssistant and stores it on a named external sensor port, creating the port on first
    /// use or updating its Source. The adjusted-DO and percent-saturation descriptions also append
    /// the salinity source when salinity adjustment is on.
    /// </summary>
    private string CreatePctSatChannelSourceString(ExternalSourceType externalSourceType)
    {
        var source = string.Empty;
        string portName = string.Empty;
        switch (externalSourceType)
        {
            case ExternalSourceType.Barometric:
                source = AppResources.DataSourceCreatedForDOFromMessage + "\n" +
                                    _baroSeriesSource;
                portName = "SensorPortExternalBarometric";
                break;

            case ExternalSourceType.Salinity:
                portName = "SensorPortExternalSalinity";
                source = AppResources.DataSourceCreatedForDOFromMessage + "\n" +
                                _salinitySeriesSource;
                break;

            case ExternalSourceType.AdjustedDO:
                portName = "SensorPortExternalAdjustedDO";
                source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + _adjDoSeriesSource + (IsSalinityAdjustmentEnabled ? ("\n" + _salinitySeriesSource) : string.Empty);
                break;
            case ExternalSourceType.SpecificConductance:
                portName = "SensorPortExternalSpecificConductance";
                source = AppResources.DataSourceCreatedForDOFromMessage + "\n" +
                                    _specificConductanceSeriesSource;
                break;
            case ExternalSourceType.PercentSaturation:
                portName = "SensorPortExternalPercentSaturation";
                source = AppResources.DataSourceCreatedForDOFromMessage + "\n" + _baroSeriesSource + (IsSalinityAdjustmentEnabled ? ("\n" + _salinitySeriesSource) : string.Empty);
                break;


        }

        // The port is looked up by its property name; a new one is created as External, with the
        // selected option as its secondary name.
        var externalSensorPort = ((IProperties)BaseHOBOFile.Device.Properties).SensorPorts.FirstOrDefault(sp => ((IDeviceProperty)sp).PropertyName == portName);
        if (externalSensorPort == null)
        {
            var newSensorPort = new SensorPort()
            {
                PortType = SensorPortType.External,
                Source = source,
                SecondaryName = SensorSelectionInfo.SelectedOption
            };
            externalSensorPort = DevicePropertyBuilder.Build<ISensorPort>(portName, newSensorPort);
        }
        else
        {
            (externalSensorPort.Value as SensorPort).Source = source;
        }
        // The port is registered with the device properties whether it was just created or
        // updated.
        UtilityMethods.AddToProperties(BaseHOBOFile.Device, externalSensorPort);
        return portName;
    }


    #endregion
}
