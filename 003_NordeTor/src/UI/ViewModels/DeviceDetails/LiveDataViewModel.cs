/*
 * Shows a live chart of the connected logger's current sensor readings. When the page appears, it
 * names the chart after the serial number and draws the readings once. After that it redraws on
 * each change of the device's sensor-reading property and recenters on graph-updated messages.
 * When the page disappears, it removes both subscriptions and clears the chart. Each pass picks
 * the readings to plot and adds a channel and one data point for each of them, and only the first
 * two plotted channels are made visible.
 */
using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common.Sensors;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using NordeTor.UI.Services.NavigationService;
namespace NordeTor.UI.ViewModels.DeviceDetails
{       
    using Command = NordeTor.UI.Utilities.Command;

    public class LiveDataViewModel : BaseViewModel
    {
        #region Properties

        private Chart _HOBODataViewModel;
        public Chart HOBODataViewModel
        {
            get
            {
                return _HOBODataViewModel;
            }
            set
            {
                SetProperty(ref _HOBODataViewModel, value);
            }
        }

        private bool _isDataLoaded;
        public bool IsDataLoaded
        {
            get
            {
                return _isDataLoaded;
            }
            set
            {
                SetProperty(ref _isDataLoaded, value);
            }
        }

        private bool _isNoDataAvailable;
        public bool IsNoDataAvailable
        {
            get
            { return _isNoDataAvailable; }
            set
            {
                SetProperty(ref _isNoDataAvailable, value);
            }
        }

        public ICommand OpenAxesPopup { get; private set; }

        public Action? ReCenterGraph { get; set; }

        IDeviceInfo DeviceInfo
        {
            get
            {
                return GalraLio.Session.ConnectedDevice;
            }                
        }

        #endregion

        #region Constructor
        public LiveDataViewModel()
        {
            // The chart is built here, and SetDeviceInfo rebuilds it with the same settings if it
            // has become null.
            HOBODataViewModel = new Chart(180);
            HOBODataViewModel.IsPrimaryAxisVisible = true;
            OpenAxesPopup = new Command( HandleOnpenAxesClicked);
        }

        private void HandleOnpenAxesClicked(object obj)
        {
            // The popup is given this chart instance as its navigation parameter.
            NavigationService.NavigateToAsync("EventsAndAxesPopup", DisplayType.Popup, HOBODataViewModel);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();

            // The current readings are drawn before the subscriptions are made, so the chart is
            // filled before any change message arrives; the subscriptions use the same handler.
            SetDeviceInfo(DeviceInfo);

            if (DeviceInfo.Device.Properties.SensorReadings != null)
            {
                DeviceInfo.Device.Properties.SensorReadings.Subscribe(HandleSensorReadingChanged);
            }

            NorsaFen.Current.Subscribe<GraphUpdatedMessage>(GraphUpdated);
        }
        public override void OnDisAppearing()
        {
            // Unsubscribes the handler that OnAppearing subscribed, then resets the loaded flag
            // and clears the chart, so the next appearance starts from empty data.
            if (DeviceInfo.Device.Properties.SensorReadings != null)
            {
                DeviceInfo.Device.Properties.SensorReadings.Unsubscribe(HandleSensorReadingChanged);
            }
            IsDataLoaded = false;
            HOBODataViewModel.ClearData();
            NorsaFen.Current.Unsubscribe<GraphUpdatedMessage>(GraphUpdated);
            base.OnDisAppearing();
        }

        #endregion

        #region Method

        /// <summary>
        /// Sets the logger we are using.
        /// </summary>
        /// <param name="deviceInfo"><see cref="IDeviceInfo"/></param>
        internal void SetDeviceInfo(IDeviceInfo deviceInfo)
        {
            IsNoDataAvailable = false;
            
            if(HOBODataViewModel == null)
            {
                HOBODataViewModel = new Chart(180);
                HOBODataViewModel.IsPrimaryAxisVisible = true;
            }

            HOBODataViewModel.ChartName = "SN: " + deviceInfo.SerialNumber;

            // Called without a message, the handler falls back to the device's current
            // sensor-reading value.
            HandleSensorReadingChanged();
        }

        private void GraphUpdated(GraphUpdatedMessage message)
        {
            // Invokes the action assigned through the ReCenterGraph property.
            ReCenterGraph();
        }
        
        #endregion
        private void HandleSensorReadingChanged(DevicePropertyChangedMessage<ISensorReadingArray> obj = null)
        {
            UX90ChannelType _channelType = UX90ChannelType.Unknown;
            // A change message supplies the new readings; otherwise the device property's current
            // value is used. A null set means nothing is drawn.
            var csvs = obj?.Property?.Value ?? DeviceInfo.Device.Properties.SensorReadings.Value;
            if (csvs == null)
            {
                return;
            }
            // Any on an empty set is false, so an empty set and a set in which every SID is 254
            // both mark the data as loaded with none available.
            if (!csvs.Any(s => s.SensorSpec.SID != 254))
            {
                IsDataLoaded = true;
                IsNoDataAvailable = true;
                return;
            }

            var device = DeviceInfo.Device;
            // All points added in one pass share a single timestamp, five seconds before now.
            var _time = DateTime.Now.AddSeconds(-5);
            var channelsEnabled = device.Properties.Channels.Select(c => c.Value).ToList();
            // Counts the channels plotted in this pass across both branches below. Only the first
            // two are made visible, so the third channel added gets false.
            var grpCntr = 0;
            // Readings are plotted in ascending Order, which decides which two channels end up
            // visible.
            foreach (var csv in csvs.OrderBy(x => ((SensorReading)x).Order))
            {
                var reading = (SensorReading)csv;
                var launchType =
                    AppUtilities.GetChannelType(reading.SensorSpec);
                var channelOrdinalToCreate = reading.Ordinal;

                var channel =
                    device
                        .Properties.ChannelBy(channelOrdinalToCreate)
                        .Value;

                // The channel type is declared outside the loop, so a reading whose channel is not
                // a UX90Channel keeps the type of the last UX90 channel before it.
                if (channel is UX90Channel ux90Channel)
                {
                    _channelType = ux90Channel.UX90ChannelType;
                }
                // A reading is plotted only when its SID is not 254, its ordinal is at least 1 and
                // its sensor type is known.
                if (reading.SensorSpec.SID != 254 &&
                    ((channelOrdinalToCreate - 1) >= 0) &&
                    launchType != SensorType.Unknown)
                {
                    bool visibilityToUpadte = false;

                    // A reading is shown when its channel logs or it is derived, but a derived
                    // reading is hidden if any channel it depends on has logging off.
                    visibilityToUpadte =
                        (channel.IsLoggingEnabled ||
                         reading.IsDerived)
                        &&
                        !(reading.IsDerived &&
                          channelsEnabled.Any(
                              s =>
                              channel.DependentOn.Contains(s.Ordinal) &&
                              !s.IsLoggingEnabled));

                    // Readings with SID 87 also need the device's IsPercentFieldCapacityEnabled
                    // property to be true.
                    if (reading.SensorSpec.SID == 87)
                    {
                        visibilityToUpadte =
                            device.Properties.IsPercentFieldCapacityEnabled
                                .Value
                            &&
                            visibilityToUpadte;
                    }
                    // The chart group defaults to the channel ordinal. Derived, non-configurable
                    // readings take the group computed by the helper, except on the two listed
                    // model numbers.
                    var grpId = channelOrdinalToCreate;
                    if (reading.IsDerived &&
                        !reading.IsConfigurable &&
                        !device.Properties.ModelNumber.Value.IsEqualsToAny(4359, 4391))
                    {
                        Tuple<int, string> grpIdDetails = UtilityMethods.GetGroupIdForDerivedAndNonConfigurableChannel(device, channel);
                        grpId = grpIdDetails.Item1;
                    }

                    var labelType = string.Empty;

                    // With a reading type, the label is the localized resource named SensorName
                    // plus that type, then a space and the sensor-type label; otherwise it is the
                    // sensor-type label alone.
                    if (!string.IsNullOrEmpty(reading.Type))
                    {
                        labelType =
                            ResourceLoader.GetResource(
                                "SensorName" + reading.Type) + " " +
                            SensorLabels.STRING[(int)launchType];
                    }
                    else
                    {
                        labelType += SensorLabels.STRING[(int)launchType];
                    }

                    // This branch covers loggers that are not UX90 models and have a non-zero
                    // AdvBitSize and a default-visible channel. Other readings fall through to the
                    // next branch, which needs logging enabled on both the reading and the channel
                    // and excludes event sensors.
                    if (!UtilityMethods.IsUX90Logger(device.Properties.ModelNumber.Value) &&
                        channel.ChannelSpec.AdvBitSize != 0 &&
                        channel.DefaultVisible && (channel.IsLoggingEnabled || visibilityToUpadte))
                    {
                        grpCntr++;
                        visibilityToUpadte = grpCntr <= 2;

                        var series = string.IsNullOrEmpty(reading.ChannelName)
                                                   ? labelType
                                                   : reading.ChannelName;

                        // The axis label is the sensor label plus US units when Preferences.Units
                        // is 0, and plus SI units otherwise; the value below follows the same
                        // choice.
                        HOBODataViewModel.AddChannel(
                                channelOrdinalToCreate,
                                grpId,
                                labelType + " " +
                                (Preferences.Units == 0
                                    ? reading.USUnits
                                    : reading.SIUnits),
                                series,
                                _channelType,
                                visibilityToUpadte);

                        var readingValue =
                            Preferences.Units == 0
                            ? reading.USValue
                                : reading.SIValue;
                        // Data is keyed by the ordinal as a string, matching the channel added
                        // just above.
                        HOBODataViewModel.AddData(
                            channelOrdinalToCreate.ToString(),
                            readingValue,
                            _time);

                        IsDataLoaded = true;
                        ReCenterGraph();
                    }
                    else if (reading.IsLoggingEnabled &&
                        reading.SensorSpec.SensorType !=
                        SensorType.Event &&
                        channel.IsLoggingEnabled)
                    {
                        grpCntr++;
                        visibilityToUpadte = grpCntr <= 2;
                        var series = string.IsNullOrEmpty(reading.ChannelName)
                                                   ? labelType
                                                   : reading.ChannelName;

                        // For the AnalogCurrentHoboUA001Closed type, a percent sign and the
                        // channel's closed name are appended, so a series "A" becomes "A % "
                        // followed by that name.
                        series = (_channelType != UX90ChannelType.AnalogCurrentHoboUA001Closed) ?
                       series :
                       series + " % " + ((UX90Channel)channel).ChannelClosedName;

                        // Cyclots and Concentration channels put units in the axis label, with
                        // custom units taking precedence over US or SI units. Other types use the
                        // series name alone.
                        if (_channelType == UX90ChannelType.Cyclots ||
                        _channelType ==
                        UX90ChannelType.Concentration)
                        {
                            HOBODataViewModel.AddChannel(
                                channelOrdinalToCreate,
                                grpId,
                                series + " " +
                                (string.IsNullOrEmpty(reading.CustomUnits)
                                    ? Preferences.Units == 0
                                        ? reading.USUnits
                                        : reading.SIUnits
                                    : reading.CustomUnits),
                                series,
                                _channelType,
                                visibilityToUpadte);
                        }
                        else
                        {
                            HOBODataViewModel.AddChannel(
                                channelOrdinalToCreate,
                                grpId,
                                series ?? "",
                                series,
                                _channelType,
                                visibilityToUpadte);
                        }

                        var readingValue =
                            Preferences.Units == 0
                            ? reading.USValue
                                : reading.SIValue;

                        HOBODataViewModel.AddData(
                            channelOrdinalToCreate.ToString(),
                            readingValue,
                            _time);
                        IsDataLoaded = true;
                        ReCenterGraph();
                    }
                }
            }
        }
    }
}
