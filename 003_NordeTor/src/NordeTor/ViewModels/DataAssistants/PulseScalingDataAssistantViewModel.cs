/*
 * Backs a pulse scaling dialog that turns a counts series into a scaled series. Init fills a
 * PulseScalingAssistantModel with defaults or restores values from an existing one. The bound
 * stepper and scaled-data properties clamp and round their input and flag zero or unparsable data.
 * On save, validation flags are set, LcdScale is computed as scaled data divided by the stepper
 * value, and a display string is built. If every check passes, the model is either published
 * through the messenger, when no parsed file was given, or a derived channel built from the
 * sensor-168 channel is added to the file before OnDataAssistantApplied fires.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using NordeTor.BL.Helpers;
using NordeTor.UI.Views;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using LorraVex;
using LorraVex.Common;
using LorraVex.Common.Devices.Properties;
using LorraVex.Common.Sensors;
using LorraVex.Common.Sensors.Xfer.USBXfer;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using PubSub;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    public class PulseScalingDataAssistantViewModel : BaseViewModel
    {
        /// <summary>
        /// Raised only after the assistant has been applied to BaseHOBOFile; the messenger path
        /// does not raise it.
        /// </summary>
        public event EventHandler OnDataAssistantApplied;

        public ICommand CancelCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public PulseScalingAssistantModel Model { get; set; }

        public int MaxLengthOfScaledUnits
        {
            get
            {
                return _maxLengthOfScaledUnits;
            }
            set
            {
                SetProperty(ref _maxLengthOfScaledUnits, value);
            }
        }

        public int MaxLengthOfResultantSeries
        {
            get
            {
                return _maxLengthOfResultantSeries;
            }
            set
            {
                SetProperty(ref _maxLengthOfResultantSeries, value);
            }
        }

        private int _maxLengthOfScaledUnits;
        private int _maxLengthOfResultantSeries;

        private double _pulseScalingStepperValue;

        private string _scaledData;

        private ObservableRangeCollection<IReading> pulseScalingReadings;
        private readonly ILogger _logger = NorsaFen.Current.GetInstance<ILogger>();

        public double StepBy { get; set; } = 1;

        public double Min
        {
            get;
            set;
        } = 1;

        /// <summary>
        /// Upper bound for the stepper; any value outside Min to Max is reset to Min rather than to
        /// the nearer bound.
        /// </summary>
        public double Max { get; set; } = 4093.000f;

        public PulseScalingDataAssistantViewModel()
        {
            CancelCommand = new Command(HandleCancelClicked);
            SaveCommand = new Command(HandleSaveClicked);
        }

        /// <summary>
        /// Pops only when the popup stack is non-empty, so cancelling with no popup open does
        /// nothing.
        /// </summary>
        private async void HandleCancelClicked(object? obj)
        {
            if (Mopups.Services.MopupService.Instance.PopupStack.Count > 0)
            {
                await NavigationService.PopPopupAsync();
            }
        }

        public IHOBOParsedFile BaseHOBOFile { get; private set; }

        public double PulseScalingStepperValue
        {
            get
            {
                return _pulseScalingStepperValue;
            }
            set
            {
                // For example, with Min 1 and Max 4093, both 0.5 and 5000 become 1.
                double outOfRangeValue = value < Min || value > Max ? Min : value;
                // The sixth decimal digit is read by scaling by a million and taking the remainder
                // by ten; 2.123456 gives 6 and rounds to 2.12346, while 2.123454 gives 4 and
                // truncates to 2.12345.
                double valid = (((int)(outOfRangeValue * 100000 * 10) % 10) >= 5) ? Math.Round(outOfRangeValue, 5, MidpointRounding.AwayFromZero) : Math.Truncate(outOfRangeValue * 100000) / 100000;//set min pulse weight value to 0.00001

                // Before Init the model may be null; the value is still kept in the backing field.
                if (Model != null)
                {
                    Model.PulseScalingStepperValue = valid;
                }

                SetProperty(ref _pulseScalingStepperValue, valid);
            }
        }

        /// <summary>
        /// A null file leaves BaseHOBOFile as it was, and a null BaseHOBOFile later sends the save
        /// through the messenger instead of editing a file.
        /// </summary>
        public void Init(IHOBOParsedFile? hoboParsedFile)
        {
            if (hoboParsedFile != null)
            {
                BaseHOBOFile = hoboParsedFile;
            }

            MaxLengthOfScaledUnits = 10;
            MaxLengthOfResultantSeries = 20;

            // A model that already exists is reused, so reopening the dialog shows the earlier
            // entries.
            if (Model == null)
            {
                Model = new PulseScalingAssistantModel();
                Model.RawSeriesOptions = new ObservableCollection<string>
            {
                AppResources.Counts
            };

                Model.SelectedRawSeries = Model.RawSeriesOptions.FirstOrDefault();
                Model.ScaledUnits = AppResources.Units;
                // Model is already assigned here, so the setter clears IsScaledDataZero for this
                // default.
                Model.ScaledData = ScaledData = "10"; // default value to simplify when calculation
                Model.ResultantSeries = AppResources.ResultantSeries;

                // Passing the model's value through the setter applies the clamp, so a value below
                // Min, such as 0, becomes Min.
                PulseScalingStepperValue = Model.PulseScalingStepperValue;
            }
            else
            {
                // Restored values go through the setters again so they are re-clamped and
                // re-rounded.
                PulseScalingStepperValue = Model.PulseScalingStepperValue;
                ScaledData = Model.ScaledData;
            }

            // Model is a plain auto-property with no notification, so bindings are told here that
            // it was replaced.
            OnPropertyChanged("Model");

            RecordMixpanelEvent("HC_Pulse_Scaling_Data_Assistance", "Data File Viewer");
        }

        /// <summary>
        /// These identifiers are copied onto the model on every save.
        /// </summary>
        public static readonly string DA_PULSEVERSION = "2.8";
        public static readonly string DA_ID_PULSE = "psa";
        public static readonly string DA_RAWSERIES = "Counts";

        public string ScaledData
        {
            get
            {
                return _scaledData;
            }
            set
            {
                string displayValue = value;

                if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double doubleValue))
                {
                    // Captures the first five digits after the point and the sixth one;
                    // "0.1234567" rounds to and displays as "0.12346".
                    var regex = new Regex(@"\.(\d{5})(\d)");
                    var match = regex.Match(value);

                    if (match.Success)
                    {
                        if (int.Parse(match.Groups[2].Value) >= 5)// if the 6th decimal digit is 5 or more, round to five decimal places
                        {
                            displayValue = Math.Round(doubleValue, 5).ToString("F5", CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            _ = (decimal)Math.Truncate((decimal)doubleValue * 100000) / 100000;
                        }
                    }

                    if (Model != null)
                    {
                        // A parsed zero sets the flag, and any other number clears it.
                        Model.IsScaledDataZero = doubleValue == 0;// set the flag IsScaledDataZero = true if the value is zero

                    }
                }
                else
                {
                    Model.IsScaledDataZero = !string.IsNullOrWhiteSpace(value); // unparsable, non-empty text is flagged as invalid
                }

                // Only update if the value changed to prevent infinite loop
                if (_scaledData != displayValue)
                {
                    SetProperty(ref _scaledData, displayValue);
                }
                else
                {
                    // Raising the notification even when nothing changed makes bound views read
                    // the stored text again.
                    OnPropertyChanged("ScaledData");
                }
            }
        }

        private async void HandleSaveClicked(object obj)
        {
            RecordMixpanelEvent("HC_Pulse_Scaling_Data_Assistance_Save", "Data File Viewer");

            try
            {
                // All validation flags are recomputed on every save attempt, so the dialog can
                // show errors for the current input.
                Model.HasTriedToSave = true;
                Model.IsResultantSeriesNull = string.IsNullOrWhiteSpace(Model.ResultantSeries);
                Model.IsScaledDataNull = string.IsNullOrWhiteSpace(ScaledData);
                // Non-empty text that does not parse, or that parses to zero, is flagged here.
                Model.IsScaledDataZero = !Model.IsScaledDataNull && (!double.TryParse(ScaledData, NumberStyles.Any, CultureInfo.InvariantCulture, out double scaledValue) || scaledValue == 0);
                Model.IsScaledUnitsNull = string.IsNullOrWhiteSpace(Model.ScaledUnits);
                Model.DA_ID_PULSE = DA_ID_PULSE;
                Model.DA_RAWSERIES = DA_RAWSERIES;
                Model.DA_PULSEVERSION = DA_PULSEVERSION;
                Model.ScaledData = ScaledData;
                // Params and LcdScale are rebuilt only for a parsable scaled value and a non-zero
                // stepper; otherwise LcdScale keeps its earlier value.
                if (!Model.IsScaledDataNull && double.TryParse(ScaledData, NumberStyles.Any, CultureInfo.InvariantCulture, out double value) && Model.PulseScalingStepperValue != 0)
                {
                    // For example, with units "Units", scaled data "10" and stepper 4, Params is
                    // "Units|2.5|4|10" and LcdScale is 2.5.
                    Model.Params = $"{Model.ScaledUnits}|{value / Model.PulseScalingStepperValue}|{Model.PulseScalingStepperValue}|{ScaledData}";
                    Model.LcdScale = (float)value / (float)Model.PulseScalingStepperValue;
                }

                Model.DA_SERIESNAME = Model.IsResultantSeriesNull ? string.Empty : Model.ResultantSeries;
                var scale = Model.LcdScale.ToString(CultureInfo.InvariantCulture);
                // Decimals are counted on the invariant text; a scale with more than seven
                // decimals is rounded and shown with exactly seven, and any other scale keeps its
                // text, giving for example "1 {count abbreviation} = 2.5 Units".
                var scaleDecimals = scale.Contains(".") ? scale.Split('.')[1].Length : 0;
                var rounded = scaleDecimals > 7 ? Math.Round(Model.LcdScale, 7).ToString("F7", CultureInfo.InvariantCulture) : scale;
                Model.PulseScalingParameterValue = $"1 {AppResources.AbbvrCount} = " + rounded + $" {Model.ScaledUnits}";

                Model.PulseScalingParameterLabel = AppResources.PulseScalingAssistant + AppResources.Parameters;

                // If any flag is set, nothing is published or applied, and the flags on the model
                // are left for the view to report.
                if (!Model.IsResultantSeriesNull && !Model.IsScaledDataZero && !Model.IsScaledDataNull && !Model.IsScaledUnitsNull)
                {
                    if (BaseHOBOFile == null)// This is when hobo file does not exists
                    {
                        Messenger.Current.Publish(Model);
                    }
                    else
                    {
                        ApplicationLogger._LogInfo(_logger, "HandleProceedClicked", "Pulse Scaling Data Assistant Applied Successfully");

                        ApplyDataAssistant(Model);

                        OnDataAssistantApplied?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Error subscribing to Model: " + e.Message);
            }
        }

        private void ApplyDataAssistant(PulseScalingAssistantModel pulseScalingAssistantModel)
        {
            // With three existing channels, the new channel gets ordinal 4 and data ordinal 4.
            var parsedChannel = CreateParsedChannel("DA_PulseScaling", (byte)(BaseHOBOFile.Channels.Count + 1), BaseHOBOFile.Channels.Count + 1);
            // This field is assigned after CreateParsedChannel has already read it, so the
            // readings set there are replaced on the next line.
            pulseScalingReadings = BaseHOBOFile.Channels.Where(x => x.SID == 168).First().Readings;

            parsedChannel.Readings = GeneratePulseScalingReadings(pulseScalingReadings).ToObservableRangeCollection();

            BaseHOBOFile.Channels.Add(parsedChannel);

            var channelDeviceProperty = DevicePropertyBuilder.Build<IChannel>($"Channel{parsedChannel.AssociatedChannel.ChannelId}", parsedChannel.AssociatedChannel, PropertyType.Sensor);
            BaseHOBOFile.Device.AddToProperties(channelDeviceProperty);
        }

        /// <summary>
        /// A lazy iterator; each reading keeps its time and gets a scaled value when the collection
        /// is materialized.
        /// </summary>
        private IEnumerable<IReading> GeneratePulseScalingReadings(ObservableRangeCollection<IReading> pulseScalingReadings)
        {
            foreach (var reading in pulseScalingReadings)
            {
                var value = CalculatePulseScaling(reading.Value, Model);// This is the calculated value based upon stepper selected value
                yield return new Reading(reading.Time, value);
            }
        }

        private double CalculatePulseScaling(double value, PulseScalingAssistantModel model)
        {
            // Reads Model rather than the parameter; scaled data "10", stepper 4 and a reading of
            // 7 give 10 / 4 × 7 = 17.5, rounded to four decimals.
            return Math.Round((double.Parse(Model.ScaledData, NumberStyles.Any, CultureInfo.InvariantCulture) / Model.PulseScalingStepperValue) * value, 4);
        }

        private ParsedChannel CreateParsedChannel(string sensorName, byte ordinal, int dataOrdinal)
        {
            string source = UtilityMethods.GeneratePulseChannelSource(Model);

            var sensorPort = new SensorPort
            {
                PortType = SensorPortType.External,// 255
                Source = source
            };

            var portDeviceProperty = DevicePropertyBuilder.Build<ISensorPort>(ordinal.ToString(), sensorPort, PropertyType.Sensor, false, false);

            // The device channel configured for sensor 168 serves as the template whose
            // ChannelSpec and configured sensor id are copied below.
            var func152Channel = BaseHOBOFile.Device.Properties.Channels.FirstOrDefault(x => x.Value.ConfiguredSensorId == 168).Value;

            // The port property is registered under the ordinal before the channel that names that
            // port is created.
            BaseHOBOFile.Device.AddToProperties(portDeviceProperty);

            var channel = UtilityMethods.CreateChannel(string.Empty, BaseHOBOFile.Device.Properties.ModelNumber.Value) as Channel;

            // The new channel uses a pulse transfer at the device's logging interval.
            channel.Xfer = new PhoenixAnalogXfer(TransferType.Pulse, BaseHOBOFile.Device.Properties.LoggingInterval.Value, null, null);


            channel.SensorSpec = SensorSpec.BySensorName(sensorName);
            channel.ChannelSpec = func152Channel.ChannelSpec;
            channel.Ordinal = ordinal;

            // ChannelId is also the ordinal, and ApplyDataAssistant uses it to name the
            // "Channel{id}" device property.
            channel.Order = channel.ChannelId = ordinal;
            channel.ConfiguredSensorId = func152Channel.ConfiguredSensorId;
            channel.Unit = channel.Unit;//Channel SDK is not passing proper unit if it is custom. Since we don't have proper units available in Model class , then at least we can pass as model custom unit value to Unit.

            channel.DefaultVisible = channel.IsLoggingEnabled = channel.ChannelEnabled = true;

            channel.Type = string.Empty;
            channel.SensorPort = ordinal.ToString();

            channel.DependentOn = Array.Empty<int>();

            // The scaled units entered in the dialog become the channel's custom unit.
            channel.CustomUnit = Model.ScaledUnits;

            // The channel is named after the resultant series captured on save, and its readings
            // are replaced by the caller with the scaled ones.
            var parsedChannel = new ParsedChannel(channel)
            {
                DataOrdinal = dataOrdinal,
                BitSize = (int)channel.ChannelSpec.DataBitSize,
                ChannelName = Model.DA_SERIESNAME,
                Readings = pulseScalingReadings?.ToObservableRangeCollection(),

                DataCatagory = ChannelDataCategory.Normal,
                IsExternal = true,
                IsDerived = false
            };
            return parsedChannel;
        }
    }
}
