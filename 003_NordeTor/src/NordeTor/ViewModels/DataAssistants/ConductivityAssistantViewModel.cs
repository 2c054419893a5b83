/*
 * Drives a dialog that turns a logged conductivity series and the file's temperature series into a
 * new specific-conductance channel, and optionally a salinity channel, added to the parsed logger
 * file. Init must run first. It fills the series choices, loads temperatures in SI units and
 * selects the first series. That selection's setter loads the series readings on a background task
 * and builds the calibration-point list from the paired readings. The compensation-type and
 * calibration flags are bound properties that keep themselves mutually exclusive and feed the
 * calculation through shared fields. Saving validates the inputs, computes compensated values,
 * optionally corrects them against one or two measured calibration points, removes earlier
 * external channels, adds the new ones and raises OnDataAssistantApplied.
 */
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics.Text;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    public class ConductivityAssistantViewModel : BaseViewModel
    {

        #region Constants

        /// <summary>
        /// Values the four compensation flags write into CompensationType. GenerateSeriesSource
        /// switches on them and HandleProceedClicked compares against LINEARCOMPENSATIONVALUE, so
        /// the strings must stay distinct.
        /// </summary>
        private const string NONLINEAR = "NonLinear";
        private const string LINEARCOMPENSATION = "LinearCompensation";
        private const string LINEARCOMPENSATIONVALUE = "LinearCompensationValue";
        private const string NONLINEARVALUE = "NonLinearValue";

        #endregion

        #region Fields

        /// <summary>
        /// Performs the conductance compensation for readings and calibration references alike, and
        /// the salinity computation.
        /// </summary>
        private readonly DataAssistantCalculations dataAssistantCalculations = new DataAssistantCalculations();

        /// <summary>
        /// Readings of the selected conductivity channel in SI units, set by
        /// SetConductivitySeriesValue. They are matched to temperatureReadings by position, not by
        /// timestamp.
        /// </summary>
        private IEnumerable<IReading> readings;

        /// <summary>
        /// Temperature channel readings in SI units, set in Init. Every pairing with conductivity
        /// uses Zip or ElementAt on the same index, so the nth temperature is taken as belonging to
        /// the nth conductivity reading.
        /// </summary>
        private IEnumerable<IReading> temperatureReadings;

        /// <summary>
        /// Save result: first the compensated values, then the calibration-corrected list when
        /// measured calibration is used. CreateParsedChannel copies it into the new channel.
        /// </summary>
        private IEnumerable<IReading> specificConductance;

        /// <summary>
        /// Salinity results, computed only when TempCompensationType4 is selected;
        /// CreateParsedChannel reads it for the salinity channel.
        /// </summary>
        private IEnumerable<IReading> salinity;

        private double electricalConductivity;

        private IEnumerable<ConductivityTemperatureReading> pairedReadings;

        /// <summary>
        ///  New series source information text
        /// </summary>
        private string _newConductanceSeriesSource = string.Empty;

        /// <summary>
        /// Conductance unit
        /// </summary>
        private string _conductanceUnit;

        /// <summary>
        /// Temperature unit
        /// </summary>
        private string _temperatureUnit;

        /// <summary>
        /// Conductivity series options
        /// </summary>
        private ObservableCollection<string> _conductivitySeriesOptions;

        /// <summary>
        /// Temperature Coefficient[%/Celsius (0.0 - 3.0)] 
        /// </summary>
        private string _tempCoefficient;

        /// <summary>
        /// Temp coefficient error
        /// </summary>
        private string _tempCoefficientError;

        /// <summary>
        /// Flag to show/hide temp coefficient error
        /// </summary>
        private bool _isTempCoefficientErrorVisible;

        /// <summary>
        /// Check to see if starting calibration point tyoe is enabled based on cal sheet data
        /// </summary>
        private bool _isStartingCalibrationPointEnabled;

        /// <summary>
        /// Check to see if ending calibration point tyoe is enabled based on cal sheet data
        /// </summary>
        private bool _isEndingCalibrationPointEnabled;

        /// <summary>
        /// Check to see if report data between points is enabled 
        /// </summary>
        private bool _isReportDataBetweenPointsEnabled;

        /// <summary>
        /// Check to see if report data is enabled 
        /// </summary>
        private bool _isReportDataEnabled;

        /// <summary>
        /// Start calibration conductivity
        /// </summary>
        private string _startCalibrationConductivity;

        /// <summary>
        /// Start calibration temperature
        /// </summary>
        private string _startCalibrationTemperature;

        /// <summary>
        /// End calibration conductivity
        /// </summary>
        private string _endCalibrationConductivity;

        /// <summary>
        /// End calibration temperature
        /// </summary>
        private string _endCalibrationTemperature;

        /// <summary>
        /// Conductivity series value
        /// </summary>
        private string _conductivitySeries;

        /// <summary>
        /// Temperature compensation type 1
        /// </summary>
        private bool _tempCompensationType1;

        /// <summary>
        /// Temperature compensation type 2
        /// </summary>
        private bool _tempCompensationType2;

        /// <summary>
        /// Temperature compensation type 3
        /// </summary>
        private bool _tempCompensationType3;

        /// <summary>
        /// Temperature compensation type 4
        /// </summary>
        private bool _tempCompensationType4;

        /// <summary>
        /// Compensation type
        /// </summary>
        private string _compensationType;

        /// <summary>
        /// Flag to specify factory calibration type
        /// </summary>
        private bool _factoryCalibration;

        /// <summary>
        /// Flag to specify measured calibration type
        /// </summary>
        private bool _measuredCalibration;

        /// <summary>
        /// Flag to enable calibration
        /// </summary>
        private bool _enableCalibrationPoint;

        /// <summary>
        /// Observable collection containing calibration readings
        /// </summary>
        private ObservableCollection<OptionItem> _calibrationReadings;

        /// <summary>
        /// Selected starting calibration point by user
        /// </summary>
        private OptionItem _selectedStartingCalibrationPoint;

        /// <summary>
        /// Selected Ending calibration point by user
        /// </summary>
        private OptionItem _selectedEndingCalibrationPoint;

        /// <summary>
        /// IsSIUnit
        /// </summary>
        private bool _isSIUint;

        #endregion

        #region Properties
        /// <summary>
        /// The parsed file that ApplyDataAssistant edits in place: its external channels and ports
        /// are removed and the new channels are added.
        /// </summary>
        public IHOBOParsedFile BaseHOBOFile { get; private set; }

        /// <summary>
        /// Selection passed to Init; it supplies the parsed file, the base file name for logging
        /// and the secondary name for new sensor ports.
        /// </summary>
        public SensorSelectionInfo SensorSelectionInfo { get; private set; }

        public string ConductanceUnit
        {
            get => _conductanceUnit;
            set => SetProperty(ref _conductanceUnit, value);
        }

        public string TemperatureUnit
        {
            get => _temperatureUnit;
            set => SetProperty(ref _temperatureUnit, value);
        }

        public ObservableCollection<string> ConductivitySeriesOptions
        {
            get => _conductivitySeriesOptions;
            set => SetProperty(ref _conductivitySeriesOptions, value);
        }

        /// <summary>
        /// Stores the text first, then validates it only while TempCompensationType3 is active.
        /// Empty or whitespace text gives the empty-input error, unparsable text the invalid-number
        /// error, and a number outside 0 to 3 inclusive the range error; for example "3.5" fails
        /// and "3" passes. In any other mode the error is cleared. double.TryParse uses the current
        /// culture.
        /// </summary>
        public string TempCoefficient
        {
            get => _tempCoefficient;
            set
            {
                SetProperty(ref _tempCoefficient, value);
                if (TempCompensationType3)
                {
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        if (double.TryParse(value, out double numericValue))
                        {
                            if (numericValue >= 0 && numericValue <= 3)
                                TempCoefficientError = string.Empty;
                            else
                                TempCoefficientError = AppResources.LinearCompensationvaluemustbebetween0and3;
                        }
                        else
                        {
                            TempCoefficientError = AppResources.InvalidinputPleaseenteravalidnumber;
                        }
                    }
                    else
                    {
                        TempCoefficientError = AppResources.Inputcannotbeempty;
                    }
                }
                else
                {
                    TempCoefficientError = string.Empty;
                }
            }
        }

        /// <summary>
        /// A non-empty message makes IsTempCoefficientErrorVisible true and an empty or null one
        /// hides it, so the label follows validation; TempCompensationType3 can still override
        /// visibility.
        /// </summary>
        public string TempCoefficientError
        {
            get => _tempCoefficientError;
            set
            {
                SetProperty(ref _tempCoefficientError, value);
                if (string.IsNullOrEmpty(value))
                {
                    IsTempCoefficientErrorVisible = false;
                }
                else
                {
                    IsTempCoefficientErrorVisible = true;
                }
            }
        }

        public bool IsTempCoefficientErrorVisible
        {
            get => _isTempCoefficientErrorVisible;
            set => SetProperty(ref _isTempCoefficientErrorVisible, value);
        }

        public bool IsStartingCalibrationPointEnabled
        {
            get => _isStartingCalibrationPointEnabled;
            set => SetProperty(ref _isStartingCalibrationPointEnabled, value);
        }

        public bool IsEndingCalibrationPointEnabled
        {
            get => _isEndingCalibrationPointEnabled;
            set => SetProperty(ref _isEndingCalibrationPointEnabled, value);
        }

        public bool IsReportDataBetweenPointsEnabled
        {
            get => _isReportDataBetweenPointsEnabled;
            set => SetProperty(ref _isReportDataBetweenPointsEnabled, value);
        }

        public bool IsReportDataEnabled
        {
            get => _isReportDataEnabled;
            set => SetProperty(ref _isReportDataEnabled, value);
        }

        public string StartCalibrationConductivity
        {
            get => _startCalibrationConductivity;
            set => SetProperty(ref _startCalibrationConductivity, value);
        }

        public string StartCalibrationTemperature
        {
            get => _startCalibrationTemperature;
            set => SetProperty(ref _startCalibrationTemperature, value);
        }

        public string EndCalibrationConductivity
        {
            get => _endCalibrationConductivity;
            set => SetProperty(ref _endCalibrationConductivity, value);
        }

        public string EndCalibrationTemperature
        {
            get => _endCalibrationTemperature;
            set => SetProperty(ref _endCalibrationTemperature, value);
        }

        /// <summary>
        /// Only a changed value triggers a reload. SetConductivitySeriesValue runs on a thread-pool
        /// task, so readings and CalibrationReadings are not yet updated when the setter returns,
        /// and errors inside it are logged rather than thrown.
        /// </summary>
        public string ConductivitySeries
        {
            get => _conductivitySeries;
            set
            {
                if (_conductivitySeries != value)
                {
                    SetProperty(ref _conductivitySeries, value);
                    Task.Run(new Action(() =>
                    {
                        SetConductivitySeriesValue();
                    }));
                }
            }
        }

        /// <summary>
        /// The four compensation flags act like radio buttons. Setting one true writes its constant
        /// to CompensationType and sets the other three false, and their setters then skip their
        /// own branch. Setting a flag false only clears it and leaves CompensationType unchanged.
        /// </summary>
        public bool TempCompensationType1
        {
            get => _tempCompensationType1;
            set
            {
                if (value)
                {
                    CompensationType = NONLINEAR;
                    TempCompensationType3 = TempCompensationType4 = TempCompensationType2 = false;
                }
                SetProperty(ref _tempCompensationType1, value);
            }
        }

        public bool TempCompensationType2
        {
            get => _tempCompensationType2;
            set
            {
                if (value)
                {
                    CompensationType = LINEARCOMPENSATION;
                    TempCompensationType3 = TempCompensationType4 = TempCompensationType1 = false;
                }
                SetProperty(ref _tempCompensationType2, value);
            }
        }

        /// <summary>
        /// Besides the shared radio behaviour, entering this mode re-shows any pending coefficient
        /// error and leaving it hides the error label, because validation applies only to the
        /// linear-value mode.
        /// </summary>
        public bool TempCompensationType3
        {
            get => _tempCompensationType3;
            set
            {
                if (value)
                {
                    CompensationType = LINEARCOMPENSATIONVALUE;
                    TempCompensationType2 = TempCompensationType4 = TempCompensationType1 = false;
                }

                IsTempCoefficientErrorVisible = value && !string.IsNullOrEmpty(TempCoefficientError);
                SetProperty(ref _tempCompensationType3, value);
            }
        }

        public bool TempCompensationType4
        {
            get => _tempCompensationType4;
            set
            {
                if (value)
                {
                    CompensationType = NONLINEARVALUE;
                    TempCompensationType2 = TempCompensationType3 = TempCompensationType1 = false;
                }
                SetProperty(ref _tempCompensationType4, value);
            }
        }

        public string CompensationType
        {
            get => _compensationType;
            set => SetProperty(ref _compensationType, value);
        }

        /// <summary>
        /// Setting this true forces UseMeasuredCalibration false, which also disables the
        /// calibration-point and report inputs. Setting it false does not select measured
        /// calibration.
        /// </summary>
        public bool UseFactoryCalibration
        {
            get => _factoryCalibration;
            set
            {
                if (value)
                {
                    UseMeasuredCalibration = !value;
                }
                SetProperty(ref _factoryCalibration, value);
            }
        }

        /// <summary>
        /// The value is copied to EnableCalibrationPoint and IsReportDataEnabled, and true clears
        /// UseFactoryCalibration. The two calibration setters call each other only with false, so
        /// the mutual calls stop after one step.
        /// </summary>
        public bool UseMeasuredCalibration
        {
            get => _measuredCalibration;
            set
            {
                if (value)
                {
                    UseFactoryCalibration = !value;
                }
                EnableCalibrationPoint = value;
                IsReportDataEnabled = value;
                SetProperty(ref _measuredCalibration, value);
            }
        }

        public bool EnableCalibrationPoint
        {
            get => _enableCalibrationPoint;
            set => SetProperty(ref _enableCalibrationPoint, value);
        }

        public ObservableCollection<OptionItem> CalibrationReadings
        {
            get => _calibrationReadings;
            set => SetProperty(ref _calibrationReadings, value);
        }

        /// <summary>
        /// Null assignments are ignored and keep the previous selection. The item's Value is its
        /// position in the paired list, so the temperature at that position in temperatureReadings
        /// is copied into StartCalibrationTemperature; the conductivity text is left for the user.
        /// </summary>
        public OptionItem SelectedStartingCalibrationPoint
        {
            get => _selectedStartingCalibrationPoint;
            set
            {
                if (value != null)
                {
                    SetProperty(ref _selectedStartingCalibrationPoint, value);
                    StartCalibrationTemperature = temperatureReadings?.ElementAt((int)value.Value).Value.ToString();
                }
            }
        }

        /// <summary>
        /// Mirrors the starting point: it ignores null and fills EndCalibrationTemperature from the
        /// temperature at the item's index.
        /// </summary>
        public OptionItem SelectedEndingCalibrationPoint
        {
            get => _selectedEndingCalibrationPoint;
            set
            {
                if (value != null)
                {
                    SetProperty(ref _selectedEndingCalibrationPoint, value);
                    EndCalibrationTemperature = temperatureReadings?.ElementAt((int)value.Value).Value.ToString();
                }
            }
        }

        /// <summary>
        /// Cancel command callback to close the data assistant
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// Save command callback to apply the data assistant
        /// </summary>
        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Raised after a successful save so the host can react to the modified file; cancelling
        /// does not raise it.
        /// </summary>
        public event EventHandler OnDataAssistantApplied;
        #endregion

        #region Constructors

        /// <summary>
        /// Wires the commands. specificConductance starts as an empty collection so it is non-null
        /// before the first save. Init must still be called before the view model is used.
        /// </summary>
        public ConductivityAssistantViewModel()
        {
            CancelCommand = new Command(HandleCancelClicked);
            SaveCommand = new Command(HandleProceedClicked);
            specificConductance = new ObservableCollection<IReading>();
        }

        /// <summary>
        /// Resets every input to defaults and loads the given file. When Preferences.Units equals
        /// 1, file values are used unchanged. Otherwise each temperature, and later each
        /// conductivity value, is converted with ToSI. The displayed units are the SI ones in both
        /// cases.
        /// </summary>
        internal void Init(SensorSelectionInfo parsedFileInfo)
        {
            _isSIUint = Preferences.Units == 1;
            ConductanceUnit = LorraVex.Utilities.Units.Conductivity.SIUnit;
            TemperatureUnit = LorraVex.Utilities.Units.Temperature.SIUnit;
            TempCoefficient = "0";
            StartCalibrationConductivity = EndCalibrationConductivity = "0";
            StartCalibrationTemperature = EndCalibrationTemperature = "0";
            IsReportDataEnabled = false;
            CompensationType = NONLINEAR;
            TempCompensationType1 = true;
            IsStartingCalibrationPointEnabled = IsEndingCalibrationPointEnabled = false;
            ConductivitySeriesOptions = new ObservableCollection<string>();
            readings = new ObservableCollection<IReading>();
            temperatureReadings = new ObservableCollection<IReading>();
            SensorSelectionInfo = parsedFileInfo;
            BaseHOBOFile = SensorSelectionInfo.HOBOParsedFile;
            var parsedChannels = BaseHOBOFile.Channels;
            ConductivitySeriesOptions.Clear();
            // Every channel other than date and temperature is visited, but only low- and
            // high-range conductivity channels add an option. A channel keeps the plain range
            // label when its name equals the default measurement-type name, and gets " : name"
            // appended otherwise.
            foreach (var parsedChannel in parsedChannels.Where(channel => channel.SensorType != SensorType.Date && channel.SensorType != SensorType.Temperature))
            {
                if (parsedChannel.SensorType == SensorType.LowRangeConductivity)
                {
                    if (parsedChannel.ChannelName.Equals(AppResources.MeasurementTypeLowRange))
                    {
                        ConductivitySeriesOptions.Add(AppResources.ConductivityLowRange);
                    }
                    else
                    {
                        ConductivitySeriesOptions.Add(AppResources.ConductivityLowRange + " : " + parsedChannel.ChannelName);
                    }
                }
                if (parsedChannel.SensorType == SensorType.HighRangeConductivity)
                {
                    if (parsedChannel.ChannelName.Equals(AppResources.MeasurementTypeHighRange))
                    {
                        ConductivitySeriesOptions.Add(AppResources.ConductivityHighRange);
                    }
                    else
                    {
                        ConductivitySeriesOptions.Add(AppResources.ConductivityHighRange + " : " + parsedChannel.ChannelName);
                    }
                }
            }
            // First throws when the file has no temperature channel. The non-SI branch is a lazy
            // Select, so the conversion runs again each time temperatureReadings is enumerated,
            // including every ElementAt lookup.
            if (_isSIUint)
            {
                temperatureReadings = BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.Temperature).Readings;
            }
            else
            {
                temperatureReadings = BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.Temperature)
                    .Readings.Select(x => new Reading(x.Time, GetSIUnitMeasurement(LorraVex.Utilities.Units.Temperature, x.Value)));
            }
            CompensationType = NONLINEAR;
            UseFactoryCalibration = true;
            UseFactoryCalibration = true;
            SelectedStartingCalibrationPoint = null;
            SelectedEndingCalibrationPoint = null;
            // Selecting the first option starts the background load of that series; First throws
            // if no conductivity channel produced an option.
            ConductivitySeries = ConductivitySeriesOptions.First();
            CalibrationReadings = new ObservableCollection<OptionItem>();
            _newConductanceSeriesSource = string.Empty;

            ApplicationLogger._LogInfo(this, $"U24 Conductivity data assistant. Base file name {SensorSelectionInfo.BaseFileName}", "Init");
            BaseViewModel.RecordMixpanelEvent("HC_Conductivity_Assistance", "Data File Viewer");
        }
        #endregion

        #region Methods

        /// <summary>
        /// Pairs conductivity and temperature by position, with Zip stopping at the shorter series.
        /// Each conductivity is rounded to one decimal, e.g. 1234.56 to 1234.6, then compensated
        /// with the current CompensationType and coefficient text. The result is lazy, so the mode
        /// and coefficient are read when it is enumerated, not when it is created.
        /// </summary>
        private IEnumerable<IReading> CalculateNewReadings(IEnumerable<IReading> electricalConductivityReadings, IEnumerable<IReading> temperatureReadings)
        {
            return electricalConductivityReadings.Zip(temperatureReadings, (ec, temp) => new Reading(ec.Time,
                dataAssistantCalculations.CalculateConductance(Math.Round(ec.Value, 1), temp.Value, CompensationType, TempCoefficient)));
        }

        /// <summary>
        /// Picks the low-range channel when the series label contains the low-range text and the
        /// high-range channel otherwise, converting to SI when needed, then rebuilds the
        /// calibration list. A missing high-range channel in the SI branch makes First throw inside
        /// the try, and the error is only logged. A missing channel in the FirstOrDefault paths
        /// gives null readings, which CreateCalibrationReadingsList logs.
        /// </summary>
        private void SetConductivitySeriesValue()
        {
            try
            {
                if (ConductivitySeries != null)
                {
                    if (_isSIUint)
                    {
                        readings = ConductivitySeries.Contains(AppResources.ConductivityLowRange) ?
                        BaseHOBOFile.Channels.FirstOrDefault(x => x.SensorType == SensorType.LowRangeConductivity)?.Readings :
                        BaseHOBOFile.Channels.First(x => x.SensorType == SensorType.HighRangeConductivity)?.Readings;
                    }
                    else
                    {
                        readings = ConductivitySeries.Contains(AppResources.ConductivityLowRange) ?
                       BaseHOBOFile.Channels.FirstOrDefault(x => x.SensorType == SensorType.LowRangeConductivity)?.Readings.Select(x =>
                       new Reading(x.Time, GetSIUnitMeasurement(LorraVex.Utilities.Units.Conductivity, x.Value))) :
                       BaseHOBOFile.Channels.FirstOrDefault(x => x.SensorType == SensorType.HighRangeConductivity)?.Readings.Select(x =>
                       new Reading(x.Time, GetSIUnitMeasurement(LorraVex.Utilities.Units.Conductivity, x.Value)));
                    }
                    CreateCalibrationReadingsList(readings, temperatureReadings);
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, nameof(ConductivityAssistantViewModel), nameof(SetConductivitySeriesValue), ex.Message);
            }
        }

        /// <summary>
        /// Lazily pairs each conductivity with the temperature at the same position and converts it
        /// to salinity rounded to four decimals. With useCalibratedReading true, every sample uses
        /// a fixed temperature of 25 instead of its logged one.
        /// </summary>
        private IEnumerable<IReading> GetSalinityReadings(IEnumerable<IReading> conductivityReadings, IEnumerable<IReading> temperatureReadings, bool useCalibratedReading = false, bool getRoundedValue = false)
        {
            var rawSalinity = conductivityReadings.Zip(temperatureReadings,
                (ec, temp) => new ConductivityTemperatureReading()
                {
                    Time = ec.Time,
                    Conductivity = ec.Value,
                    Temperature = temp.Value
                });
            foreach (var item in rawSalinity)
            {
                var calculatedSalinity = dataAssistantCalculations.CalculateSalinity(item.Conductivity, (useCalibratedReading ? 25 : item.Temperature));
                calculatedSalinity = Math.Round(calculatedSalinity, 4);
                yield return new Reading(item.Time, calculatedSalinity);
            }
        }

        /// <summary>
        /// Method to create calibration readings list
        /// </summary>
        private void CreateCalibrationReadingsList(IEnumerable<IReading> readings, IEnumerable<IReading> temperatureReadings)
        {
            if(readings != null && temperatureReadings != null)
            {
                // Each option's Value is its zero-based position, used later as the index into
                // readings and temperatureReadings. OptionKey is the time in the current culture's
                // default format, which ApplyCalibrationCorrection parses back with
                // DateTime.Parse. The label shows conductivity to two decimals, and only the first
                // item shows its check mark.
                var calibrationReadingsUIList = readings.Zip(temperatureReadings, (ec, temp) => new
                {
                    Time = ec.Time,
                    Conductivity = ec.Value,
                    Temperature = temp.Value
                }).Select((item, index) => new OptionItem()
                {
                    OptionKey = item.Time.ToString(),
                    Value = index,
                    IsCheckVisible = index == 0,
                    Option = $"{item.Time.ToString("MM/dd/yyyy HH:mm:ss")} [{item.Conductivity:F2} {ConductanceUnit}, {item.Temperature} {TemperatureUnit}]",
                }).ToList();

                CalibrationReadings = new ObservableCollection<OptionItem>(calibrationReadingsUIList);
                // Defaults the range to the whole series, and these setters also prefill both
                // calibration temperatures. On an empty list both calls pass null, which the
                // setters ignore.
                SelectedStartingCalibrationPoint = CalibrationReadings.FirstOrDefault();
                SelectedEndingCalibrationPoint = CalibrationReadings.LastOrDefault();
            }
            else
            {
                ApplicationLogger._LogError(this, nameof(ConductivityAssistantViewModel), nameof(CreateCalibrationReadingsList), "Readings or TemperatureReadings is null");
            }
        }

        /// <summary>
        /// Handle the proceed button click to navigate from data assistant to hobolink dashboard screen
        /// </summary>
        /// <param name="obj">The object item</param>
        private void HandleProceedClicked(object obj)
        {
            // Saving is blocked without a message while the linear-value mode shows a coefficient
            // error. If ApplyDataAssistant succeeds, this records the analytics event, logs and
            // raises OnDataAssistantApplied. On failure the dialog stays open with any message
            // already shown.
            if (CompensationType == LINEARCOMPENSATIONVALUE && IsTempCoefficientErrorVisible)
            {
                return;
            }
            else
            {
                if (ApplyDataAssistant())
                {
                    BaseViewModel.RecordMixpanelEvent("HC_Conductivity_Assistance_Save", "Data File Viewer");
                    ApplicationLogger._LogInfo(this, nameof(HandleProceedClicked), "Data Assistant Applied Successfully");
                    this.OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Method to apply data assistant by creating specific conductance and optiona salinity parsed channels and add it to the file
        /// </summary>
        private bool ApplyDataAssistant()
        {
            // chosenStart and chosenEnd only decide which raw readings must exceed 0.01 below; the
            // correction itself reads the selected points directly. By default they span the whole
            // calibration list.
            int chosenStart = 0;
            int chosenEnd = CalibrationReadings.Count - 1;
            //electrical conductance calculation
            specificConductance = CalculateNewReadings(readings, temperatureReadings);
            // This check only catches an empty string; the coefficient setter has already flagged
            // whitespace, bad numbers and out-of-range values.
            if (TempCompensationType3 && string.IsNullOrEmpty(TempCoefficient))
            {
                TempCoefficientError = AppResources.Inputcannotbeempty;
                return false;
            }
            if (UseMeasuredCalibration)
            {
                // At least one point must be enabled. With both enabled, the ending point may not
                // come before the starting one, though equal indices pass.
                if(!IsStartingCalibrationPointEnabled && !IsEndingCalibrationPointEnabled)
                {
                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.NoMeasuredCalibrationPointsSelected, "", AppResources.ButtonNameOk, default);
                    return false;
                }

                if (IsStartingCalibrationPointEnabled && IsEndingCalibrationPointEnabled && (int)SelectedEndingCalibrationPoint.Value < (int)SelectedStartingCalibrationPoint.Value)
                {
                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.DODataAssistantFieldCalibrationPointsErrorMessage, "", AppResources.ButtonNameOk, default);
                    return false;
                }
                // Each enabled point needs non-blank conductivity and temperature text. Whether
                // the text parses is tested only in ApplyCalibrationCorrection, which then yields
                // nothing and makes the save return false without a message.
                if (IsStartingCalibrationPointEnabled)
                {
                    if (string.IsNullOrWhiteSpace(StartCalibrationConductivity))
                    {
                        BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorConvertingStartingConductivityValue, "", AppResources.ButtonNameOk, default);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(StartCalibrationTemperature))
                    {
                        BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorConvertingStartingTemperatureValue, "", AppResources.ButtonNameOk, default);
                        return false;
                    }
                }
                if (IsEndingCalibrationPointEnabled)
                {
                    if (string.IsNullOrWhiteSpace(EndCalibrationConductivity))
                    {
                        BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorConvertingEndingConductivityValue, "", AppResources.ButtonNameOk, default);
                        return false;
                    }
                    if (string.IsNullOrWhiteSpace(EndCalibrationTemperature))
                    {
                        BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, AppResources.ErrorConvertingEndingTemperatureValue, "", AppResources.ButtonNameOk, default);
                        return false;
                    }
                }

                if (IsStartingCalibrationPointEnabled && IsEndingCalibrationPointEnabled)
                {
                    chosenStart = (int)SelectedStartingCalibrationPoint?.Value;
                    chosenEnd = (int)SelectedEndingCalibrationPoint?.Value;
                }
                else if (IsStartingCalibrationPointEnabled)
                {
                    chosenStart = (int)SelectedStartingCalibrationPoint?.Value;
                    chosenEnd = CalibrationReadings.Count - 1;
                }
                else if (IsEndingCalibrationPointEnabled)
                {
                    chosenStart = 0;
                    chosenEnd = (int)SelectedEndingCalibrationPoint?.Value;
                }
                // && binds tighter than ||, so this rejects any enabled point whose raw
                // conductivity is 0.01 or less. For example, a raw start value of 0.008 shows the
                // starting-point message, and the starting message takes precedence when both
                // points fail.
                if (IsStartingCalibrationPointEnabled && readings.ElementAt(chosenStart).Value <= 0.01 || IsEndingCalibrationPointEnabled && readings.ElementAt(chosenEnd).Value <= 0.01)
                {
                    BaseViewModel.DialogService.ShowMessage(AppResources.TitleError, IsStartingCalibrationPointEnabled && readings.ElementAt(chosenStart).Value <= 0.01 ? AppResources.StartingCalibrationPointConductanceMustBeGreaterThan0 : AppResources.EndingCalibrationPointConductanceMustBeGreaterThan0, "", AppResources.ButtonNameOk, default);
                    return false;
                }

                // ToList runs the lazy compensation and correction once. An empty result, such as
                // from unparsable calibration text, aborts the save.
                specificConductance = ApplyCalibrationCorrection(specificConductance, temperatureReadings).ToList();

                if (specificConductance == null || !specificConductance.Any())
                {
                    return false;
                }

                // In the measured path, salinity is computed from the corrected specific
                // conductance at the fixed temperature 25, not from raw readings.
                if (TempCompensationType4)
                {
                    salinity = GetSalinityReadings(specificConductance, temperatureReadings, true, true).ToObservableCollection<IReading>();
                }
                // Narrows readings to timestamps between the two selected points, inclusive.
                // specificConductance was already limited to the same index range by
                // ApplyCalibrationCorrection.
                if (IsReportDataBetweenPointsEnabled)
                {
                    var startDt = readings.ElementAt((int)SelectedStartingCalibrationPoint.Value).Time;
                    var endDt = readings.ElementAt((int)SelectedEndingCalibrationPoint.Value).Time;
                    readings = readings.Where(x => x.Time >= startDt && x.Time <= endDt).ToList();
                }
            }
            else
            {
                if (TempCompensationType4)
                {
                    // Without measured calibration, salinity comes from the raw SI conductivity
                    // and each sample's logged temperature.
                    salinity = GetSalinityReadings(readings, temperatureReadings, false).ToObservableCollection<IReading>();
                }
            }

            // Removes every external channel, plus each external port with its channel properties,
            // before adding the new ones. Saving again therefore replaces the earlier output
            // instead of adding to it.
            BaseHOBOFile.Channels.RemoveAll(x => x.IsExternal);
            foreach (var port in BaseHOBOFile.Device.Properties.SensorPorts.Where(x => x.Value.PortType == SensorPortType.External).Select(x => x.PropertyName))
            {
                BaseHOBOFile.Device.Properties.Channels.RemoveAll(x => x.Value.SensorPort == port);
                BaseHOBOFile.Device.Properties.Remove(port);
            }

            // Must run before CreateParsedChannel, which copies _newConductanceSeriesSource into
            // the sensor port's Source.
            GenerateSeriesSource();

            // The data ordinal is one past the current channel count. With three channels left
            // after removal, the specific-conductance channel gets 4, and the salinity channel
            // created afterwards gets 5.
            var parsedSpecChannel = CreateParsedChannel("SpecificConductivitySensor", 5, BaseHOBOFile.Channels.Count + 1);
            parsedSpecChannel.Readings = specificConductance.ToObservableRangeCollection();
            BaseHOBOFile.Channels.Add(parsedSpecChannel);

            // Each new channel is also registered as a device property named after its channel id,
            // so the device description stays in step with the channel list.
            var externalChannel = DevicePropertyBuilder.Build($"Channel{parsedSpecChannel.AssociatedChannel.ChannelId}", parsedSpecChannel.AssociatedChannel, PropertyType.Sensor);
            BaseHOBOFile.Device.AddToProperties(externalChannel);

            //Salinity calculation - It's optional
            if (TempCompensationType4)
            {
                var parsedSalChannel = CreateParsedChannel("ConductivitySalinitySensor", 6, BaseHOBOFile.Channels.Count + 1, true);
                parsedSalChannel.Readings = salinity.ToObservableRangeCollection();
                BaseHOBOFile.Channels.Add(parsedSalChannel);

                var externalChannelSal = DevicePropertyBuilder.Build($"Channel{parsedSalChannel.AssociatedChannel.ChannelId}", parsedSalChannel.AssociatedChannel, PropertyType.Sensor);
                BaseHOBOFile.Device.AddToProperties(externalChannelSal);
            }
            return true;
        }

        /// <summary>
        /// Builds the multi-line source text: a header, the chosen series and the compensation
        /// description for CompensationType, where an unknown value adds nothing after the label.
        /// With measured calibration it also adds the calibration values, each point's measurement
        /// time from OptionKey, and whether the whole series or only the range is reported.
        /// </summary>
        private void GenerateSeriesSource()
        {
            _newConductanceSeriesSource = AppResources.DataSourceCreatedFromConductivityAssistantMessage +
                                          "\n" + $"{AppResources.ConductivitySeries} {ConductivitySeries}" +
                                          "\n" + $"{AppResources.TempCompensationMode} : ";

            switch (CompensationType)
            {
                case NONLINEAR:
                    _newConductanceSeriesSource += AppResources.NonlinearNaturalWaterCompensationperEN27888;
                    break;
                case LINEARCOMPENSATION:
                    _newConductanceSeriesSource += string.Format(AppResources.Linearcompensationat21ForNacl, TemperatureUnit);
                    break;
                case LINEARCOMPENSATIONVALUE:
                    _newConductanceSeriesSource += $"{AppResources.Linearcompensationat} {TempCoefficient} {string.Format("%/{0} (0.0 - 3.0)", TemperatureUnit)}";
                    break;
                case NONLINEARVALUE:
                    _newConductanceSeriesSource += AppResources.NonlinearSeaWaterCompensationbasedonPSS78;
                    break;
                default:
                    break;
            }
            if (UseMeasuredCalibration)
            {
                _newConductanceSeriesSource += $"\n{AppResources.ConductanceCalibrationParameters} " +
                    $"\n{AppResources.CalibrationPoints}: {GetCalibrationPointStatus()}";

                if (IsStartingCalibrationPointEnabled)
                {
                    _newConductanceSeriesSource += $"\n{AppResources.StartingCalibPointMessage}: \n\t{StartCalibrationConductivity} {ConductanceUnit}, {StartCalibrationTemperature} {TemperatureUnit}\n\t{AppResources.Measurementtime} {SelectedStartingCalibrationPoint.OptionKey}";
                }
                if (IsEndingCalibrationPointEnabled)
                {
                    _newConductanceSeriesSource += $"\n{AppResources.EndingCalibPointMessage}: \n\t{EndCalibrationConductivity} {ConductanceUnit}, {EndCalibrationTemperature} {TemperatureUnit}\n\t{AppResources.Measurementtime} {SelectedEndingCalibrationPoint.OptionKey}";
                }
                _newConductanceSeriesSource += IsReportDataBetweenPointsEnabled ? $"\n{AppResources.ReportDataBetweenSelectedPoints}" : $"\n{AppResources.ReportForEntireSeries}";
            }
        }

        /// <summary>
        /// Returns start-only or end-only when exactly one point is enabled, and the both-points
        /// text otherwise. The neither case does not arise in the measured path, because
        /// ApplyDataAssistant rejects it first.
        /// </summary>
        private string GetCalibrationPointStatus()
        {
            if (IsStartingCalibrationPointEnabled && !IsEndingCalibrationPointEnabled)
            {
                return AppResources.Startpointonly;
            }
            else if (!IsStartingCalibrationPointEnabled && IsEndingCalibrationPointEnabled)
            {
                return AppResources.Endpointonly;
            }
            return AppResources.StartpointandEndpoint;
        }

        /// <summary>
        /// Creates one output channel. It reuses the named external port if the device still has
        /// one, updating its Source, or builds a new external port carrying the source text and the
        /// selection's secondary name; either way the port is added to the properties. The channel
        /// definition is looked up in SensorTable by the fixed id and sensorName, and ordinal sets
        /// Ordinal, Order and ChannelId alike.
        /// </summary>
        private ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal, bool isSalinity = false)
        {
            var portName = isSalinity ? "SensorPortExternalSalinity" : "SensorPortExternalSpecificConductance";
            var sensorPort = BaseHOBOFile.Device.Properties.SensorPorts.FirstOrDefault(sp => sp.PropertyName == portName);
            if (sensorPort == null)
            {
                var port = new SensorPort()
                {
                    PortType = SensorPortType.External,
                    Source = _newConductanceSeriesSource,
                    SecondaryName = SensorSelectionInfo.SelectedOption,
                };
                sensorPort = DevicePropertyBuilder.Build<ISensorPort>(portName, port);
            }
            else
            {
                (sensorPort.Value as SensorPort).Source = _newConductanceSeriesSource;
            }
            BaseHOBOFile.Device.AddToProperties(sensorPort);
            var (configSensor, channelSpec, enabledXfer) = SensorTable.Instance[(2342, sensorName)];
            var newExtra = UtilityMethods.CreateChannel(sensorName, 2342) as Channel;
            newExtra.Ordinal = ordinal;
            newExtra.Order = newExtra.ChannelId = ordinal;
            newExtra.ConfiguredSensorId = configSensor.SID;
            newExtra.SensorSpec = configSensor;
            newExtra.ChannelSpec = channelSpec;
            newExtra.Unit = newExtra.Unit;
            newExtra.Xfer = enabledXfer;
            newExtra.DefaultVisible = newExtra.IsLoggingEnabled = newExtra.ChannelEnabled = true;
            newExtra.Type = string.Empty;
            newExtra.SensorPort = portName;

            newExtra.DependentOn = Array.Empty<int>();
            // The parsed channel takes its bit size from the channel spec and its display name
            // from SensorLabels by sensor type. Its readings come from the salinity or
            // specificConductance field, so that field must be filled before this call.
            var extraParsed = new ParsedChannel(newExtra)
            {
                DataOrdinal = dataOrdinal,
                BitSize = newExtra.ChannelSpec.DataBitSize,
                ChannelName = SensorLabels.STRING[(int)configSensor.SensorType]
            };
            extraParsed.Readings = isSalinity ? salinity.ToObservableRangeCollection() : specificConductance.ToObservableRangeCollection();
            extraParsed.DataCatagory = ChannelDataCategory.Specific;
            // IsExternal is what lets the next save's RemoveAll find and remove this channel.
            extraParsed.IsExternal = true;
            extraParsed.IsDerived = false;
            extraParsed.SetChannelUnits(newExtra.Unit.USUnit);
            return extraParsed;
        }

        /// <summary>
        /// Handle the cancel button click to navigate from data assistant to hobolink dashboard screen
        /// </summary>
        /// <param name="obj">The object parameter</param>
        private void HandleCancelClicked(object obj)
        {
            // Closes the modal page without awaiting it; the file is left unchanged and no event
            // is raised.
            _ = BaseViewModel.NavigationService.RemoveModalPageAsync();
        }

        /// <summary>
        /// Corrects compensated readings by the relative error found at the calibration points.
        /// Each reference pair is compensated the same way as the readings, and the error at a
        /// point's index is (reading − reference) / reading. All four texts must parse, even for a
        /// disabled point, or the sequence is empty.
        /// </summary>
        private IEnumerable<IReading> ApplyCalibrationCorrection(IEnumerable<IReading> electricalConductivityReadings, IEnumerable<IReading> temperatureReadings)
        {
            if (!double.TryParse(StartCalibrationConductivity, out double firstRefConductivity) ||
                !double.TryParse(StartCalibrationTemperature, out double firstRefTemperature) ||
                !double.TryParse(EndCalibrationConductivity, out double secondRefConductivity) ||
                !double.TryParse(EndCalibrationTemperature, out double secondRefTemperature))
            {
                yield break;
            }

            var startDt = DateTime.Parse(SelectedStartingCalibrationPoint.OptionKey);
            var endDt = DateTime.Parse(SelectedEndingCalibrationPoint.OptionKey);
            var modifiedConductivity1 = dataAssistantCalculations.CalculateConductance(firstRefConductivity, firstRefTemperature, CompensationType, TempCoefficient);
            var modifiedConductivity2 = dataAssistantCalculations.CalculateConductance(secondRefConductivity, secondRefTemperature, CompensationType, TempCoefficient);

            var conductivityReadings = electricalConductivityReadings.Select(x => x.Value).ToArray();
            var conductivityTimeReadings = electricalConductivityReadings.Select(x => x.Time).ToArray();

            var totalReadings = conductivityReadings.Length;
            var startIndex = IsStartingCalibrationPointEnabled ? (int)SelectedStartingCalibrationPoint.Value : 0;
            var endIndex = IsEndingCalibrationPointEnabled ? (int)SelectedEndingCalibrationPoint.Value : totalReadings - 1;

            // With a start value of 100 and a compensated reference of 95, errorB = (100 − 95) /
            // 100 = 0.05; a disabled start gives 0.
            double errorB = IsStartingCalibrationPointEnabled ? (conductivityReadings[startIndex] - modifiedConductivity1) / conductivityReadings[startIndex] : 0;

            // The ending point works the same way, e.g. 200 against 180 gives 0.1. When the end is
            // disabled, this falls back to errorB.
            double errorAtEnd = IsEndingCalibrationPointEnabled ? (conductivityReadings[endIndex] - modifiedConductivity2) / conductivityReadings[endIndex] : errorB;

            // errorA is the error slope per millisecond between the selected times, or 0 when the
            // times are equal. With only the start enabled, it holds the constant errorB instead.
            // With the errors above and the points 1,000,000 ms apart, errorA = (0.1 − 0.05) /
            // 1,000,000 = 5e-8.
            var errorA = IsStartingCalibrationPointEnabled && !IsEndingCalibrationPointEnabled ? errorB : ((endDt - startDt).TotalMilliseconds == 0 ? 0 : ((errorAtEnd - errorB) / ((endDt - startDt).TotalMilliseconds)));


            for (var index = 0; index < totalReadings; index++)
            {
                // With report-between enabled, only indices from startIndex to endIndex are
                // yielded; otherwise every reading is.
                if (!IsReportDataBetweenPointsEnabled || (index >= startIndex && index <= endIndex))
                {
                    double parameter;

                    // With both points, the start error applies before the start, the end error
                    // (errorA times the full span plus errorB) applies after the end, and between
                    // them the error is interpolated by elapsed time. Halfway in the example,
                    // 500,000 ms × 5e-8 + 0.05 = 0.075, so the factor is 0.925.
                    if (IsStartingCalibrationPointEnabled && IsEndingCalibrationPointEnabled)
                    {
                        if (index < startIndex)
                        {
                            parameter = 1 - errorB;
                        }
                        else if (index > endIndex)
                        {
                            parameter = 1 - ((errorA * (endDt - startDt).TotalMilliseconds) + errorB);
                        }
                        else
                        {
                            parameter = 1 - ((errorA * (conductivityTimeReadings[index] - startDt).TotalMilliseconds) + errorB);
                        }
                    }
                    else if (IsStartingCalibrationPointEnabled)
                    {
                        // With the start point only, one constant factor applies: 1 − 0.05 = 0.95
                        // in the example, so 100 becomes 95.
                        parameter = 1 - errorA;
                    }
                    else if (IsEndingCalibrationPointEnabled)
                    {
                        // With the end point only, errorB is 0, so the error rises linearly from 0
                        // at the selected starting point's time to errorAtEnd at the ending time,
                        // and keeps rising past it.
                        parameter = 1 - ((errorA * (conductivityTimeReadings[index] - startDt).TotalMilliseconds) + errorB);
                    }
                    else
                    {
                        // With neither point enabled nothing is yielded; ApplyDataAssistant
                        // rejects that case before calling.
                        continue;
                    }

                    // The corrected value is the factor times the reading, with the original
                    // timestamp kept.
                    yield return new Reading(conductivityTimeReadings[index], parameter * conductivityReadings[index]);
                }
            }
        }

        /// <summary>
        /// Converts one value to SI through the given unit's ToSI.
        /// </summary>
        private double GetSIUnitMeasurement(IUnit unit, double value)
        {
            return unit.ToSI(value, true);
        }

        /// <summary>
        /// Reloads the current series synchronously, whereas the ConductivitySeries setter does it
        /// on a background task.
        /// </summary>
        private void lin()
        {
            SetConductivitySeriesValue();
        }

        #endregion
    }
}
