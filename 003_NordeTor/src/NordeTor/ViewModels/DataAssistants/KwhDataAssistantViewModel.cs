using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Microsoft.Maui.Storage;
using NordeTor.BL.Helpers;
using NordeTor.UI;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using Mopups.Services;
using LorraVex.Common.Devices.Properties;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Enums;
using LorraVex.HOBO;
using LorraVex.Utilities;
using NordeTor.UI.Models;
using Syncfusion.Maui.ListView;
using LorraVex.Logs;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Buttons;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Common.Sensors.Xfer.USBXfer;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    /// <summary>
    /// ViewModel for the Kwh Data Assistant.
    /// </summary>
    public class KwhDataAssistantViewModel : BaseViewModel
    {
        /// <summary>
        /// The logger instance for logging operations within the KwhDataAssistantViewModel.
        /// </summary>
        private readonly ILogger _logger = NorsaFen.Current.GetInstance<ILogger>();

        private bool _isEnergyInkWhEnabled;

        private string _energyInkWhSeriesName;

        private bool _isAveragePowerEnabled;

        private string _averagePowerSeriesName;

        private double _usageCostStepperValue;

        private double _oldUsageCostStepperValue;

        private bool _isUsageCostEnabled;

        private string _usageCostSeriesName;

        private string _usageCost;

        private string _cTSize;

        private string _otherTextRounded;

        private bool _isWattNodeChecked;

        private bool _isOtherChecked;

        private bool _isVerisChecked;

        private string _selectedVeris;

        private string _currency;

        private bool _isOtherTextRoundedNull;

        private bool _isCTSizeNull;

        private bool _isUsageCostNull;

        public const string DA_ID_KWH = "kwh";

        public const string DA_RAWSERIES = "Counts";

        public const string DA_KWHVERSION = "3.2";

        private ObservableCollection<LorraVex.HOBO.IReading> daReadings;

        public int MaxLengthOfResultantSeries { get; set; } = 20;
        public double StepBy { get; set; } = 0.1;
        public double Min { get; set; } = 0.1;
        public double Max { get; set; } = 10.0;

        /// <summary>
        /// Gets or sets the command invoked when the cancel operation is triggered.
        /// </summary>
        public ICommand CancelCommand { get; private set; }

        /// <summary>
        /// KwhDataAssistantViewModel constructor
        /// </summary>
        public KwhDataAssistantViewModel()
        {
            CancelCommand             = new Command(HandleCancelClicked);
            SaveCommand               = new Command(HandleSaveClicked);
            RadioButtonTextTappedCommand = new Command<SfRadioButton>(OnRadioButtonTextTapped);
            EditedModel               = new KwhScalingAssistantModel();
        }

        /// <summary>
        /// Gets or sets the command invoked when the radio button text is tapped.
        /// </summary>
        public ICommand RadioButtonTextTappedCommand { get; }

        /// <summary>
        /// Handles the tap event on radio button text to ensure the tapped radio button is checked.
        /// </summary>
        /// <param name="radioButton">The radio button that was tapped.</param>
        private void OnRadioButtonTextTapped(SfRadioButton? radioButton)
        {
            if (radioButton != null)
            {
                radioButton.IsChecked = true;
            }
        }

        /// <summary>
        /// Kwh Assistant model
        /// </summary>
        public KwhScalingAssistantModel Model { get; set; }

        /// <summary>
        /// Clone Assistant model
        /// </summary>
        public KwhScalingAssistantModel EditedModel { get; set; }

        /// <summary>
        /// Indicates whether Energy (kWh) in the kWh Assistant is enabled or disabled.
        /// </summary>
        public bool IsEnergyInkWhEnabled
        {
            get => _isEnergyInkWhEnabled;
            set
            {
                // Model is null until Init runs, so values set earlier stay only in this view
                // model. The same holds for the other mirrored properties.
                if (SetProperty(ref _isEnergyInkWhEnabled, value))
                {
                    if (Model != null)
                    {
                        Model.IsEnergyInkWhEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// The Energy (kWh)  Series Name in the kWh Assistant.
        /// </summary>
        public string EnergyInkWhSeriesName
        {
            get => _energyInkWhSeriesName;
            set
            {
                if (SetProperty(ref _energyInkWhSeriesName, value))
                {
                    if (Model != null)
                    {
                        Model.EnergyInkWhSeriesName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Indicates whether Average Power (kW) in the kwh assistant is enabled or disabled.
        /// </summary>
        public bool IsAveragePowerEnabled
        {
            get => _isAveragePowerEnabled;
            set
            {
                if (SetProperty(ref _isAveragePowerEnabled, value))
                {
                    if (Model != null)
                    {
                        Model.IsAveragePowerEnabled = value;
                    }
                }
            }
        }

        /// <summary>
        /// The Average Power (kW) Series Name in the kwh assistant.
        /// </summary>
        public string AveragePowerSeriesName
        {
            get => _averagePowerSeriesName;
            set
            {
                if (SetProperty(ref _averagePowerSeriesName, value))
                {
                    if (Model != null)
                    {
                        Model.AveragePowerSeriesName = value;
                    }
                }
            }
        }

        /// <summary>
        /// The value in the Usage Cost stepper in the kWh Assistant.
        /// </summary>
        public double UsageCostStepperValue
        {
            get => _usageCostStepperValue;
            set
            {
                // Out-of-range input falls back to Min, not to the nearer bound. For example, 12
                // becomes 0.1, not 10.
                var clampedValue = (value < Min || value > Max) ? Min : value;
                // The fourth decimal decides the result. At or above 5 the value is rounded away
                // from zero to three places; below 5 it is cut to three places. For example,
                // 0.1235 gives 12350 % 10... the digit 5, so it rounds to 0.124, while 0.1234
                // gives digit 4 and is cut to 0.123.
                var newValue = (int)(clampedValue*1000*10) %10 >= 5 ?  Math.Round(clampedValue, 3, MidpointRounding.AwayFromZero) : Math.Truncate(clampedValue * 1000) / 1000; // Truncate to 3 decimal places;
                SetProperty(ref _usageCostStepperValue, newValue);
            }
        }

        /// <summary>
        /// Captures the old value of the Usage Cost Stepper
        /// </summary>
        public double OldUsageCostStepperValue
        {
            get => _oldUsageCostStepperValue;
            set
            {
                SetProperty(ref _oldUsageCostStepperValue, value);
            }
        }

        /// <summary>
        /// Indicates whether Usage Cost Model is enabled or disabled in the kWh Assistant.
        /// </summary>
        public bool IsUsageCostEnabled
        {
            get => _isUsageCostEnabled;
            set
            {
                if (SetProperty(ref _isUsageCostEnabled, value))
                {
                    if (Model != null)
                    {
                        Model.IsUsageCostEnabled = value;
                    }
                }
                // This runs even when SetProperty reports no change. Disabling parks the current
                // stepper value and forces it to Min; enabling restores the parked value.
                if (!value)
                {
                    // A value already equal to Min is not parked, so an earlier non-Min value
                    // survives repeated disable and enable.
                    if (!Min.Equals(UsageCostStepperValue))
                    {
                        OldUsageCostStepperValue = UsageCostStepperValue;
                    }
                    UsageCostStepperValue = Min;
                }
                else
                {
                    // An old value of 0 means nothing has been parked yet, so the current value is
                    // kept.
                    if (!OldUsageCostStepperValue.Equals(0)) // Make sure not to update UsageCostStepperValue whenever we disable and enable it
                    {
                        UsageCostStepperValue = OldUsageCostStepperValue;
                    }
                }
            }
        }

        /// <summary>
        /// Usage Cost Series Name in the kWh Assistant
        /// </summary>
        public string UsageCostSeriesName
        {
            get => _usageCostSeriesName;
            set
            {
                if (SetProperty(ref _usageCostSeriesName, value))
                {
                    if (Model != null)
                    {
                        Model.UsageCostSeriesName = value;
                    }
                }
            }
        }

        /// <summary>
        /// Usage Cost value in the kWh Assistant
        /// </summary>
        public string UsageCost
        {
            get => _usageCost;
            set
            {
                // Rounding happens before the value reaches Model, so Model, the field and Params
                // all see the same text.
                var roundedvalue = RoundOrTruncate(value, 5);

                if (Model != null)
                {
                    Model.UsageCost = roundedvalue;
                    if (double.TryParse(roundedvalue, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
                    {
                        Model.IsUsageCostZero = parsedValue == 0.0;
                    }
                    else
                    {
                        // Text that cannot be parsed but is not blank is marked as zero. That
                        // blocks Save the same way a real zero does.
                        Model.IsUsageCostZero = !string.IsNullOrWhiteSpace(value);
                    }
                }
                SetProperty(ref _usageCost, roundedvalue);
            }
        }

        /// <summary>
        /// CTSize value in the kWh Assistant.
        /// </summary>
        public string CTSize
        {
            get => _cTSize;
            set
            {
                var roundedvalue = RoundOrTruncate(value, 5);

                if (Model != null)
                {
                    Model.CTSize = roundedvalue;
                    // A failed parse leaves parsedValue at 0, so unparseable text is never flagged
                    // as negative here.
                    double.TryParse(roundedvalue, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue);
                    Model.IsCTSizeLessThanZero = parsedValue < 0.0;
                }
                SetProperty(ref _cTSize, roundedvalue);
            }
        }

        /// <summary>
        /// Other option's value (upto 4 decimal places) in the kWh Assistant.
        /// </summary>
        public string OtherTextRounded
        {
            get => _otherTextRounded;
            set
            {
                string roundedvalue = RoundOrTruncate(value, 4);

                if (Model != null)
                {
                    Model.OtherTextRounded = roundedvalue;
                }
                SetProperty(ref _otherTextRounded, roundedvalue);
            }
        }

        /// <summary>
        /// Indicates whether Watt-node radio button is checked or unchecked in the kWh Assistant.
        /// </summary>
        public bool IsWattNodeChecked
        {
            get => _isWattNodeChecked;
            set
            {
                // Model is updated before the backing field. Setting a sibling flag re-enters that
                // sibling's setter, which may set this one false again; the final SetProperty
                // fixes this property's own value.
                if (Model != null)
                {
                    Model.IsWattNodeChecked = value;
                    if (value)
                    {
                        // The three transducer choices are kept mutually exclusive in both the
                        // view model and Model.
                        Model.IsVerisChecked = IsVerisChecked = Model.IsOtherChecked = IsOtherChecked = false;
                    }
                }
                SetProperty(ref _isWattNodeChecked, value);
            }
        }

        /// <summary>
        /// Indicates whether Other radio button is checked or unchecked in the kWh Assistant.
        /// </summary>
        public bool IsOtherChecked
        {
            get => _isOtherChecked;
            set
            {
                if (Model != null)
                {
                    Model.IsOtherChecked = value;
                    if (value)
                    {
                        Model.IsVerisChecked = Model.IsWattNodeChecked = IsVerisChecked = IsWattNodeChecked = false;
                    }
                }
                SetProperty(ref _isOtherChecked, value);
            }
        }

        /// <summary>
        /// Indicates whether Veris radio button is checked or unchecked in the kWh Assistant.
        /// </summary>
        public bool IsVerisChecked
        {
            get => _isVerisChecked;
            set
            {
                if (SetProperty(ref _isVerisChecked, value))
                {
                    if (value)
                    {
                        if (Model != null)
                        {
                            Model.IsVerisChecked = value;
                            // Veris does not use the Other text, so its empty-value flag is
                            // cleared to keep it from blocking Save.
                            Model.IsWattNodeChecked = IsWattNodeChecked = Model.IsOtherChecked = IsOtherChecked = Model.IsOtherTextRoundedNull = false;
                        }
                        // Added a function call so that it ensures CT value will not be null
                        SetVerisValue();
                    }
                }
            }
        }

        /// <summary>
        /// Indicates selected veris value in the kWh Assistant.
        /// </summary>
        public string SelectedVeris
        {
            get => _selectedVeris;
            set
            {
                if (SetProperty(ref _selectedVeris, value))
                {
                    // A null selection is ignored, so Model keeps its last part.
                    if (Model != null && value != null)
                    {
                        Model.SelectedVeris = value;

                        // Added a function call so that it ensures CT value will not be null
                        SetVerisValue();
                    }
                }
            }
        }

        /// <summary>
        /// The currency to be used for usage cost .
        /// </summary>
        public string Currency
        {
            get => _currency;
            set
            {
                SetProperty(ref _currency, value);
            }
        }

        /// <summary>
        /// Indicates HOBOParsedFile
        /// </summary>
        public IHOBOParsedFile BaseHOBOFile { get; private set; }
#region Validation

        /// <summary>
        ///  Other option and Usage cost's value (upto 5 decimal places) validation
        /// If other serries value is empty or 0, empty or 0,...etc then Apply button will be disabled
        /// </summary>
        public bool IsOtherTextRoundedNull
        {
            get => _isOtherTextRoundedNull;
            set
            {
                SetProperty(ref _isOtherTextRoundedNull, value);
            }
        }

        /// <summary>
        /// If CTSize value is empty or 0, empty or 0, then Apply button will be disabled
        /// </summary>
        public bool IsCTSizeNull
        {
            get => _isCTSizeNull;
            set
            {
                SetProperty(ref _isCTSizeNull, value);
            }
        }

        /// <summary>
        /// If Usage cost value is empty, invalid or 0, empty, other text series value 0 or 0, then Apply button will be disabled
        /// </summary>
        public bool IsUsageCostNull
        {
            get => _isUsageCostNull;
            set
            {
                SetProperty(ref _isUsageCostNull, value);
            }
        }
#endregion Validation
        /// <summary>
        /// Gets or sets the command invoked when the save operation is triggered.
        /// </summary>
        public ICommand SaveCommand { get; private set; }
        /// <summary>
        /// HandleSaveClicked method OnClicked event of SaveCommand property.
        /// </summary>
        private async void HandleSaveClicked(object obj)
        {
            // The event call is fire-and-forget, so its failure never blocks saving.
            RecordMixpanelEvent("HC_Kwh_Scaling_Assistance_Save", "Data File Viewer");

            // Persist DataAssistant Stepper value also as per client's request.
            Model.UsageCostStepperValue = UsageCostStepperValue;
            // The validation flags below are always recomputed from the current text, even when
            // the earlier setters already set them.
            Model.HasTriedToSave = true;
            // The list is rebuilt on each attempt so that repeated saves do not accumulate names.
            Model.DA_SERIESNAME = new List<string>();

            try
            {
                if (double.TryParse(CTSize, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
                {
                    Model.IsCTSizeLessThanZero = parsedValue < 0.0;
                }
                if (double.TryParse(UsageCost, NumberStyles.Any, CultureInfo.InvariantCulture, out var value))
                {
                    Model.IsUsageCostZero = value == 0.0;
                }

                // Each empty-field flag only counts for a section that is enabled or selected;
                // otherwise it is forced false.
                Model.IsOtherTextRoundedNull = Model.IsOtherChecked ? string.IsNullOrWhiteSpace(OtherTextRounded) : false;
                Model.IsCTSizeNull = string.IsNullOrWhiteSpace(CTSize);
                Model.IsUsageCostNull = Model.IsUsageCostEnabled ? string.IsNullOrWhiteSpace(UsageCost) : false;
                Model.IsEnergySeriesNull = Model.IsEnergyInkWhEnabled ? string.IsNullOrWhiteSpace(Model.EnergyInkWhSeriesName) : false;
                Model.IsAverageSeriesNull = Model.IsAveragePowerEnabled ? string.IsNullOrWhiteSpace(Model.AveragePowerSeriesName) : false;
                Model.IsUsageCostSeriesNull = Model.IsUsageCostEnabled ? string.IsNullOrWhiteSpace(Model.UsageCostSeriesName) : false;
                Model.UsageCostUnit = Currency;

                var isValidInputs = false;
                // WattNode needs both a CT size and a selected part, because its factor is per CT
                // amp.
                if (Model.IsWattNodeChecked &&
                    !Model.IsCTSizeNull &&
                    !string.IsNullOrWhiteSpace(Model.SelectedWattNode))
                {
                    // A part missing from WattNodeOptions gives index -1, and the indexer then
                    // throws into the catch below.
                    var wattNodeIndex = Model.WattNodeOptions.IndexOf(Model.SelectedWattNode);
                    // The Wh/pulse factor is the part's factor times the CT size. For example, a
                    // factor of 0.01 with a 250 A CT gives 2.5 Wh/pulse.
                    Model.WattNodeScalingFactor = ScalingAssistantModel.WATTNODE_FACTORS[wattNodeIndex] * double.Parse(CTSize, CultureInfo.InvariantCulture);
                    // Params is a pipe-separated record whose first field is the transducer kind:
                    // 0 WattNode, 1 Veris, 2 Other. The stepper, cost and currency fields are
                    // appended only when usage cost is enabled, so the field order must stay
                    // fixed.
                    Model.Params = Model.IsUsageCostEnabled ? $"0|{Model.WattNodeScalingFactor}|{Model.SelectedWattNode}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}|{Model.UsageCostStepperValue}|{UsageCost}|{Currency}" :

                        $"0|{Model.WattNodeScalingFactor}|{Model.SelectedWattNode}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}";
                    // LcdScale is always kWh per count. A factor of 2.5 Wh/pulse becomes 0.0025.
                    Model.LcdScale = (float)Model.WattNodeScalingFactor / 1000;
                    Model.EnergyTransducerParameter = $"{AppResources.EnergyTransducer} : {AppResources.WattNode} {Model.SelectedWattNode}";
                    Model.ScalingFactorParameter = $"{AppResources.ScalingFactor} : {Model.WattNodeScalingFactor} {AppResources.WhPulse}";
                    isValidInputs = true;
                }
                else if (Model.IsVerisChecked)
                {
                    // Veris parts are chosen in kWh/pulse, so the Wh/pulse factor is that value
                    // times 1000, and LcdScale is the kWh value itself.
                    Model.VerisScalingFactor = Model.SelectedKWhPulse * 1000;
                    // The header reader parses the Veris fields with the invariant culture, so they are
                    // written with it.
                    Model.Params = Model.IsUsageCostEnabled ? FormattableString.Invariant($"1|{Model.VerisScalingFactor}|{Model.SelectedVeris}|{Model.SelectedKWhPulse}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}|{Model.UsageCostStepperValue}|{UsageCost}|{Currency}") :

                        FormattableString.Invariant($"1|{Model.VerisScalingFactor}|{Model.SelectedVeris}|{Model.SelectedKWhPulse}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}");
                    Model.LcdScale = (float)Model.SelectedKWhPulse;
                    Model.EnergyTransducerParameter = $"{AppResources.EnergyTransducer} : {AppResources.Veris} {Model.SelectedVeris}";
                    Model.ScalingFactorParameter = $"{AppResources.ScalingFactor} : {Model.SelectedKWhPulse}{AppResources.kWhPulse}";
                    isValidInputs = true;
                }
                else if (Model.IsOtherChecked &&
                    !Model.IsCTSizeNull &&
                    !Model.IsOtherTextRoundedNull &&
                    !string.IsNullOrWhiteSpace(Model.SelectedOtherOptions))
                {
                    // The Other choice is identified by its position in OtherOptions. Index 0
                    // scales by CT size, index 1 is treated like Wh/pulse, and any later index is
                    // treated like kWh/pulse.
                    var otherValueIndex = Model.OtherOptions.IndexOf(Model.SelectedOtherOptions);
                    if (otherValueIndex == 0)
                    {
                        // For example, text 2 with a CT of 100 gives LcdScale 0.2 and a factor of
                        // 200.
                        Model.LcdScale = ((float)double.Parse(OtherTextRounded, CultureInfo.InvariantCulture) / 1000)* float.Parse(CTSize, CultureInfo.InvariantCulture);
                        Model.OtherScalingFactor = double.Parse(CTSize, CultureInfo.InvariantCulture) * double.Parse(OtherTextRounded, CultureInfo.InvariantCulture);
                    }
                    else if (otherValueIndex == 1)
                    {
                        Model.LcdScale = (float)double.Parse(OtherTextRounded, CultureInfo.InvariantCulture) / 1000;
                        Model.OtherScalingFactor = double.Parse(OtherTextRounded, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // For example, text 0.5 gives LcdScale 0.5 and a factor of 500.
                        Model.LcdScale = (float)double.Parse(OtherTextRounded, CultureInfo.InvariantCulture);
                        Model.OtherScalingFactor = double.Parse(OtherTextRounded, CultureInfo.InvariantCulture)*1000;
                    }
                    Model.Params = Model.IsUsageCostEnabled ? $"2|{Model.OtherScalingFactor}|{OtherTextRounded}|{ScalingAssistantModel.OTHER_FACTORS_UNIT[otherValueIndex]}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}|{Model.UsageCostStepperValue}|{UsageCost}|{Currency}" :

                        $"2|{Model.OtherScalingFactor}|{OtherTextRounded}|{ScalingAssistantModel.OTHER_FACTORS_UNIT[otherValueIndex]}|{CTSize}|{Model.IsEnergyInkWhEnabled}|{Model.IsAveragePowerEnabled}|{Model.IsUsageCostEnabled}";
                    Model.EnergyTransducerParameter = $"{AppResources.EnergyTransducer} : {AppResources.ConfigOptioncustom}";
                    Model.ScalingFactorParameter = $"{AppResources.ScalingFactor} : {OtherTextRounded} {Model.SelectedOtherOptions}";
                    isValidInputs = true;
                }
                // This label is built even when validation fails, from whatever CT text Model
                // holds.
                Model.CTSizeParameter = AppResources.CTSize + Model.CTSize + " " + AppResources.Amps;
                if (Model.IsUsageCostEnabled)
                {
                    Model.UsageCostParameter = $"{AppResources.UsageCost} : {Model.UsageCostStepperValue}{AppResources.kWh}" + "=" + $"{Model.UsageCost}{Currency}";
                }
                Model.KwhScalingParameterLabel = AppResources.KwhAssistant + " "  + AppResources.Parameters;
                Model.DA_ID_KWH = DA_ID_KWH;
                Model.DA_RAWSERIES = DA_RAWSERIES;
                Model.DA_KWHVERSION = DA_KWHVERSION;

                // Series names are collected in the same order in which ApplyDataAssistant adds
                // channels: energy, then average power, then cost.
                if (Model.IsEnergyInkWhEnabled && !Model.IsEnergySeriesNull)
                {
                    Model.DA_SERIESNAME.Add(Model.EnergyInkWhSeriesName);
                }
                if (Model.IsAveragePowerEnabled && !Model.IsAverageSeriesNull)
                {
                    Model.DA_SERIESNAME.Add(Model.AveragePowerSeriesName);
                }
                if (Model.IsUsageCostEnabled && !Model.IsUsageCostSeriesNull)
                {
                    Model.DA_SERIESNAME.Add(Model.UsageCostSeriesName);
                }

                // Nothing is published or applied unless at least one series is enabled and every
                // validation flag is clear. In that case Save simply returns with the flags set on
                // Model.
                if ((Model.IsEnergyInkWhEnabled || Model.IsAveragePowerEnabled || Model.IsUsageCostEnabled) &&
                    !Model.IsUsageCostZero &&
                    !Model.IsCTSizeLessThanZero &&
                    !Model.IsOtherTextRoundedNull &&
                    !Model.IsCTSizeNull &&
                    !Model.IsUsageCostNull &&
                    !Model.IsEnergySeriesNull &&
                    !Model.IsAverageSeriesNull &&
                    !Model.IsUsageCostSeriesNull)
                {
                    // Without a data file, the settings go to device setup through the messenger.
                    // With one, the series are computed and added to the file in place.
                    if (BaseHOBOFile == null) // From the Device Config dialog
                    {
                        Messenger.Current.Publish(Model);
                    }
                    else // Datafileview module
                    {
                        ApplicationLogger._LogInfo(_logger, "HandleProceedClicked", "kwh Data Assistant Applied Successfully");
                        ApplyDataAssistant(Model);
                        // The event fires only after all channels have been added.
                        OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Error subscribing to Model: " + ex.Message);
            }
        }

        /// <summary>
        /// HandleCancelClicked method OnClicked event of CancelCommand property.
        /// </summary>
        private async void HandleCancelClicked(object obj)
        {
            // Popping is skipped when no popup is open, so Cancel on a page shown outside a popup
            // does nothing.
            if (MopupService.Instance.PopupStack.Count > 0)
            {
                await NavigationService.PopPopupAsync();
            }
        }

        /// <summary>
        /// Applies the Data Assistant by adding the calculated reading channels
        /// to the HOBO file.
        /// </summary>
        /// <param name="kwhAssistantModel">The model containing the assistant details.</param>
        private void ApplyDataAssistant(KwhScalingAssistantModel kwhAssistantModel)
        {
            // Create and add the enabled channels to the HOBO file.
            if (kwhAssistantModel.IsEnergyInkWhEnabled)
            {
                // Each call appends one channel, so its ordinal follows the ones added before it.
                CreateDAChannel("DA_Energy");
            }
            if (kwhAssistantModel.IsAveragePowerEnabled)
            {
                CreateDAChannel("DA_AverageEnergy");
            }
            if (kwhAssistantModel.IsUsageCostEnabled)
            {
                CreateDAChannel("DA_COST");
            }
        }

        /// <summary>
        /// Create a DA channel
        /// </summary>
        private void CreateDAChannel(string sensorName)
        {
            // The ordinal is the current channel count plus one, cast to a byte, so it wraps once
            // the count reaches 255.
            var parsedChannel = CreateParsedChannel(sensorName, (byte)(BaseHOBOFile.Channels.Count + 1), BaseHOBOFile.Channels.Count + 1);
            // Source counts always come from the channel whose SID is 168; First throws if the
            // file has no such channel.
            daReadings = BaseHOBOFile.Channels.First(x => x.SID == 168).Readings;

            //Generate Values
            parsedChannel.Readings = GenerateDAReadings(daReadings, parsedChannel).ToObservableRangeCollection();

            //Add DA Channels to HOBO
            BaseHOBOFile.Channels.Add(parsedChannel);

            var device = DevicePropertyBuilder.Build<IChannel>($"Channel{parsedChannel.AssociatedChannel.ChannelId}",
                         parsedChannel.AssociatedChannel);
            UtilityMethods.AddToProperties(BaseHOBOFile.Device, device);
        }

        /// <summary>
        /// Generates the full reading values of the Data Assistant.
        /// </summary>
        /// <param name="daReadings">A collection of the original sensor readings.</param>
        /// <param name="parsedChannel">The parsed channel associated with the Data Assistant.</param>
        /// <returns>An enumerable collection of readings for the Data Assistant.</returns>
        private IEnumerable<IReading> GenerateDAReadings(ObservableCollection<IReading> daReadings, ParsedChannel parsedChannel)
        {
            // Each output reading keeps the time of its source reading, so the new series lines up
            // one-to-one with the counts.
            foreach (var reading in daReadings)
            {
                double calculatedReading = 0;

                // Perform different calculations based on the sensor name of the Data Assistant.
                switch (parsedChannel.SensorName)
                {
                    case "DA_Energy":
                        calculatedReading = CalculateEnergyReading(reading.Value, Model);
                        break;

                    case "DA_AverageEnergy":
                        // The file's logging interval is read for every reading; it must be
                        // non-zero or the power value becomes infinite.
                        calculatedReading = CalculateAveragePowerReading(reading.Value, Model, BaseHOBOFile.Device.Properties.LoggingInterval.Value);
                        break;

                    case "DA_COST":
                        calculatedReading = CalculateUsageCostReading(reading.Value, Model, BaseHOBOFile.Device.Properties.LoggingInterval.Value);
                        break;
                }

                // Create a new reading with the calculated value.
                yield return new Reading(reading.Time, calculatedReading);
            }
        }

        /// <summary>
        /// Calculates the usage cost based on the provided reading, Data Assistant model, and logging interval.
        /// </summary>
        /// <param name="reading">The current energy reading value.</param>
        /// <param name="model">The Data Assistant model containing scaling factors and cost information.</param>
        /// <param name="loggingInterval">The time interval between consecutive energy readings in the log.</param>
        /// <returns>The calculated usage cost as a double value.</returns>
        private double CalculateUsageCostReading(double reading, KwhScalingAssistantModel model, TimeSpan loggingInterval)
        {
            // Calculate the usage cost in the same way as scaling
            return Math.Round(model.LcdScale * reading * float.Parse(model.UsageCost, CultureInfo.InvariantCulture) / model.UsageCostStepperValue, 4);
        }

        /// <summary>
        /// Calculates the average power based on the provided reading, Data Assistant model, and logging interval.
        /// </summary>
        /// <param name="reading">The current energy reading value.</param>
        /// <param name="model">The Data Assistant model containing scaling factors and cost information.</param>
        /// <param name="loggingInterval">The time interval between consecutive energy readings in the log.</param>
        /// <returns>The calculated average power as a double value.</returns>
        private double CalculateAveragePowerReading(double reading, KwhScalingAssistantModel model, TimeSpan loggingInterval)
        {
            // Calculate the average power using the provided formula.
            return Math.Round(model.LcdScale * reading / (loggingInterval.TotalSeconds / 3600), 4);
        }

        /// <summary>
        /// Calculates the energy consumption based on the provided reading value.
        /// </summary>
        /// <param name="reading">The current reading value from the sensor.</param>
        /// <param name="model">The Data Assistant model containing scaling factors and cost information.</param>
        /// <returns>The calculated energy consumption as a double value.</returns>
        private double CalculateEnergyReading(double reading, KwhScalingAssistantModel model)
        {
            // Calculate the energy consumption based on the provided reading and scaling factor.
            return Math.Round(model.LcdScale * reading, 4);
        }

        /// <summary>
        /// Creates a parsed channel for the Data Assistant with the specified sensor name, ordinal, and data ordinal.
        /// </summary>
        /// <param name="sensorName">The name of the sensor for which the parsed channel is created.</param>
        /// <param name="ordinal">The ordinal value to assign to the parsed channel. This value represents the position of the channel.</param>
        /// <param name="dataOrdinal">The data ordinal value to assign to the parsed channel. This value represents the position of the data within the channel.</param>
        /// <returns>A parsed channel for the Data Assistant with the specified sensor name, ordinal, and data ordinal.</returns>
        private ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal)
        {
            // The port source is built from Model, so Model must already hold the final scaling
            // before channels are created.
            var sensorPortSource = UtilityMethods.GenerateKwhChannelSource(Model, sensorName);

            // Create and configure the sensor port for the Data Assistant channel.
            var sensorPort = new SensorPort
            {
                PortType = SensorPortType.External,
                Source = sensorPortSource
            };

            // Build a device property from the sensor port and add it to the HOBO file.
            var deviceSensorPort = DevicePropertyBuilder.Build<ISensorPort>(ordinal.ToString(), sensorPort);

            // Find the configured sensor ID for this reading.
            var configuredSensor = BaseHOBOFile.Device.Properties.Channels.FirstOrDefault(x => x.Value.ConfiguredSensorId == 168)?.Value;
            // The sensor port is registered on the device before the channel that refers to it by
            // the same ordinal string.
            UtilityMethods.AddToProperties(BaseHOBOFile.Device, deviceSensorPort);

            // Create and configure the associated channel with the sensor port channel.
            var associatedChannel = UtilityMethods.CreateChannel("", BaseHOBOFile.Device.Properties.ModelNumber.Value);

            var phxChannel = associatedChannel as Channel;
            // The new channel reuses the file's logging interval, so derived readings share the
            // source spacing.
            phxChannel.Xfer = new PhoenixAnalogXfer(TransferType.Analog, BaseHOBOFile.Device.Properties.LoggingInterval.Value, null, null);
            phxChannel.SensorSpec = SensorSpec.BySensorName(sensorName);
            // Channel spec and sensor id are copied from the configured channel with sensor id
            // 168, the same one the readings come from.
            phxChannel.ChannelSpec = configuredSensor.ChannelSpec;
            phxChannel.Ordinal = ordinal;
            // Ordinal, order, channel id and sensor port all carry the same number, which keeps
            // the device property key in CreateDAChannel consistent.
            phxChannel.Order = phxChannel.ChannelId = ordinal;
            phxChannel.ConfiguredSensorId = configuredSensor.ConfiguredSensorId;
            phxChannel.DefaultVisible = phxChannel.IsLoggingEnabled = phxChannel.ChannelEnabled = true;
            phxChannel.Type = string.Empty;
            phxChannel.SensorPort = ordinal.ToString();
            phxChannel.DependentOn = Array.Empty<int>();
            phxChannel.CustomUnit = phxChannel.SensorSpec.Unit?.SIUnit;
            // The cost series shows the currency symbol in place of the sensor's SI unit.
            if (sensorName == "DA_COST")
            {
                phxChannel.CustomUnit = Currency;
            }

            // Create and configure the Data Assistant channel.
            ParsedChannel daChannel = new ParsedChannel(phxChannel)
            {
                DataOrdinal = dataOrdinal,
                BitSize = (int)phxChannel.ChannelSpec.DataBitSize,
                DataCatagory = LorraVex.HOBO.ChannelDataCategory.External,
                IsExternal = true,
                IsDerived = false,
            };

            // The channel name is the user's series name for the matching sensor name.
            switch (sensorName)
            {
                case "DA_Energy":
                    daChannel.ChannelName = Model.EnergyInkWhSeriesName;
                    break;
                case "DA_AverageEnergy":
                    daChannel.ChannelName = Model.AveragePowerSeriesName;
                    break;
                case "DA_COST":
                    daChannel.ChannelName = Model.UsageCostSeriesName;
                    break;
            }
            return daChannel;
        }
        /// <summary>
        /// Rounds or truncates the input value to the specified decimal places.
        /// </summary>
        /// <param name="value">The input value to be processed</param>
        /// <param name="decimalPlaces">The number of decimal places to round or truncate to.</param>
        /// <returns>The processed value with the specified decimal places.</returns>
        private string RoundOrTruncate(string value, int decimalPlaces)
        {
            // Text that does not parse is returned unchanged, so callers can still see and flag
            // invalid input.
            if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double parsedValue))
            {
                // The pattern needs at least decimalPlaces + 1 digits after a dot. Shorter text is
                // returned as typed, with no padding.
                Regex regex = new Regex(@"\.(\d{" + decimalPlaces + @"})(\d)");
                Match match = regex.Match(value);

                // For example, with 5 places, "1.234567" has next digit 7 and becomes "1.23457",
                // while "1.234561" is cut to "1.23456".
                if (match.Success)
                {
                    // Check if the decimal place being cut off is greater than or equal to 5
                    if (int.Parse(match.Groups[2].Value) >= 5)
                    {
                        // Round to the specified decimal places
                        return Math.Round(parsedValue, decimalPlaces).ToString("F" + decimalPlaces, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Truncate to the specified decimal places
                        value = ((decimal)(Math.Truncate((decimal)parsedValue * (decimal)Math.Pow(10, decimalPlaces)) / (decimal)Math.Pow(10, decimalPlaces))).ToString("F" + decimalPlaces, CultureInfo.InvariantCulture);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// HOBO Parsed File in the kWh Assistant.
        /// </summary>
        public void Init(IHOBOParsedFile hoboParsedFile)
        {
            // Defaults are filled only the first time. Later calls keep the Model already edited.
            if (Model == null)
            {
                Model = new KwhScalingAssistantModel();
                // Set up Veris
                Model.SelectedVeris = SelectedVeris = ScalingAssistantModel.VERIS_PARTS.FirstOrDefault();
                // A new assistant starts with Veris selected and usage cost enabled.
                IsVerisChecked = Model.IsVerisChecked = Model.IsUsageCostEnabled = true;
                // Set up Counts
                Model.PulseSeriesOptions = new ObservableCollection<string> { AppResources.Counts };
                Model.SelectedPulseSeries = Model.PulseSeriesOptions.FirstOrDefault();
                // Set up WattNode
                Model.WattNodeOptions = new ObservableCollection<string>(ScalingAssistantModel.WATTNODE_PARTS);
                // Set up Veris
                Model.VerisOptions = new ObservableCollection<string>(ScalingAssistantModel.VERIS_PARTS);
                Model.KWhPulseOptions = new ObservableCollection<double>(ScalingAssistantModel.VERIS_FACTORS);
                // Set up Other
                Model.OtherOptions = new ObservableCollection<string>(ScalingAssistantModel.OTHER_PARTS);

                Model.SelectedKWhPulse = Model.KWhPulseOptions.FirstOrDefault();
                Model.SelectedOtherOptions = Model.OtherOptions.FirstOrDefault();
                Model.SelectedWattNode = Model.WattNodeOptions.FirstOrDefault();

                // The stepper starts at Min, and the old value is the same so that enabling cost
                // later has something to restore.
                UsageCostStepperValue = Model.UsageCostStepperValue = OldUsageCostStepperValue = 0.1;
                EnergyInkWhSeriesName = Model.EnergyInkWhSeriesName = AppResources.Energy;
                AveragePowerSeriesName = Model.AveragePowerSeriesName = AppResources.LabelAverage;
                UsageCostSeriesName = Model.UsageCostSeriesName = AppResources.UsageCost;
                // Cost and the Other factor start at 1, so the first save passes the zero checks.
                Model.UsageCost = UsageCost = Model.OtherTextRounded = OtherTextRounded = "1";
            }
            // Called from DataFileViewer
            if (EditedModel != null)
            {
                // EditedModel is always created in the constructor, so this block runs unless it
                // is replaced with null.
                UsageCostStepperValue = OldUsageCostStepperValue = EditedModel.UsageCostStepperValue;

                // A missing selection falls back to the first option in both models, so indexing
                // in Save never sees null.
                if (Model.SelectedVeris == null) Model.SelectedVeris = EditedModel.SelectedVeris = ScalingAssistantModel.VERIS_PARTS.FirstOrDefault();
                if (Model.SelectedPulseSeries == null) Model.SelectedPulseSeries = EditedModel.SelectedPulseSeries = Model.PulseSeriesOptions.FirstOrDefault();
                if (Model.SelectedKWhPulse == 0) Model.SelectedKWhPulse = EditedModel.SelectedKWhPulse = Model.KWhPulseOptions.FirstOrDefault();
                if (Model.SelectedOtherOptions == null) Model.SelectedOtherOptions = EditedModel.SelectedOtherOptions = Model.OtherOptions.FirstOrDefault();
                if (Model.SelectedWattNode == null) Model.SelectedWattNode = EditedModel.SelectedWattNode = Model.WattNodeOptions.FirstOrDefault();

                OtherTextRounded = EditedModel.OtherTextRounded;
                UsageCost = EditedModel.UsageCost;
                // IsVerisChecked is restored before Other and WattNode, so whichever restored flag
                // is true ends up selected and the others are cleared.
                IsVerisChecked = EditedModel.IsVerisChecked;
                IsEnergyInkWhEnabled = EditedModel.IsEnergyInkWhEnabled;
                IsAveragePowerEnabled = EditedModel.IsAveragePowerEnabled;
                IsUsageCostEnabled = EditedModel.IsUsageCostEnabled;
                // A blank saved name falls back to the default in all three places, so series
                // validation passes.
                EnergyInkWhSeriesName = !string.IsNullOrWhiteSpace(EditedModel.EnergyInkWhSeriesName) ?
                    EditedModel.EnergyInkWhSeriesName : EditedModel.EnergyInkWhSeriesName = Model.EnergyInkWhSeriesName = AppResources.Energy;
                AveragePowerSeriesName = !string.IsNullOrWhiteSpace(EditedModel.AveragePowerSeriesName) ?
                    EditedModel.AveragePowerSeriesName : EditedModel.AveragePowerSeriesName = Model.AveragePowerSeriesName = AppResources.LabelAverage;
                UsageCostSeriesName = !string.IsNullOrWhiteSpace(EditedModel.UsageCostSeriesName) ?
                    EditedModel.UsageCostSeriesName : EditedModel.UsageCostSeriesName = Model.UsageCostSeriesName = AppResources.UsageCost;
                IsOtherChecked = EditedModel.IsOtherChecked;
                IsWattNodeChecked = EditedModel.IsWattNodeChecked;
                // CT size is restored last because selecting Veris above overwrites it with the
                // part's fixed size.
                CTSize = EditedModel.CTSize;
            }
            var regionInfo = new RegionInfo(CultureInfo.InstalledUICulture.Name);
            // The currency symbol comes from the installed UI culture's region, not from saved
            // settings.
            Currency = regionInfo.CurrencySymbol;

            OnPropertyChanged("Model");

            // The selection is reassigned after Model is settled, so the Veris CT size matches the
            // final part.
            SelectedVeris = Model.SelectedVeris;
            // The file is set last. Until then Save treats the dialog as device setup.
            BaseHOBOFile = hoboParsedFile;
            RecordMixpanelEvent("HC_Kwh_Scaling_Assistance", "Data File Viewer");
        }

        /// <summary>
        /// Set the CT value to the selected radio button value (Other, Veris, WattNode)
        /// </summary>
        private void SetVerisValue()
        {
            try
            {
                if (IsVerisChecked)
                {
                    var selectedVerisValue = SelectedVeris;
                    // The first two Veris parts have fixed CT sizes of 300 and 800; any other part
                    // keeps the typed CT size.
                    CTSize = selectedVerisValue switch
                    {
                        _ when selectedVerisValue == ScalingAssistantModel.VERIS_PARTS[0] => "300",
                        _ when selectedVerisValue == ScalingAssistantModel.VERIS_PARTS[1] => "800",
                        _ => CTSize
                    };
                }
            }
            catch(Exception e)
            {
                _logger.Error("Caught exception = " + e.Message);
            }
        }
        /// <summary>
        /// Fired when a data assistant settings were applied successfully.
        /// </summary>
        public event EventHandler OnDataAssistantApplied;
    }
}
