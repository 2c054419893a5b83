/*
 * Settings cell for the device's LCD switch and the LCD display options shown beneath it. The
 * switch mirrors the device's "StealthMode" flag inverted: it is read once when defaults are set
 * and written back in Validate and Toggled. The display options arrive as a whole in an
 * UpdateLcdScale message over the PubSub Messenger. Changes the user makes to the runtime option,
 * sensor units, raw-pulse units or scale are published back as their own messages. Visibility
 * values received in UpdateLcdScale are also stored as "previous" values, so switching the LCD off
 * and on again restores the sections that were showing.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using LorraVex.Common;
using LorraVex.Common.Sensors;
using LorraVex.Devices.Properties;
using PubSub;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    public class LCDConfigViewModel : ConfigViewCellViewModel
    {
        private readonly IPlatformService _platformService;
        /// <summary>
        /// When true, Toggled writes the inverse of IsOn to the first device property instead of
        /// IsOn itself.
        /// </summary>
        private readonly bool _isInverted;
        private readonly string _propertyName;
        private bool _isOn;
        private bool _isDeviceLocationSettingInfo;
        private bool _isStateEventLCDVisible;
        private string? _lCDDescription;
        private bool _isLCDDescriptionForStateRuntimeVisible;
        private string? _lCDStateRuntimeOptionsSelected;
        private string? _lCDSensorUnits;
        private ObservableCollection<string>? _lcdStateRuntimeOptions;
        private bool _isLCDEventEntryEnabled;
        private bool _isLCDEventEntryVisible;
        private ObservableCollection<DerivedSeriesItem> _combinedDerivedSeriesList;
        private bool _isCombinedDerivedSeriesListVisible;
        private bool _isRawPulseLCDVisible;
        /// <summary>
        /// Hold the section visibilities from the last UpdateLcdScale message; Toggled uses them to
        /// restore the sections when the switch is turned back on.
        /// </summary>
        private bool _previousIsRawPulseLCDVisibleValue;
        private bool _previousIsStateEventLCDVisible;
        private int _maxLengthOfLCDSensorUnits;
        private DerivedSeriesItem? _combinedDerivedSeriesSelected;
        private string? _lCDRawPulseSensorUnits;
        private float _lCDScale;
        private bool _isWithUnitsVisible;

        public bool IsOn
        {
            get => _isOn;
            set
            {
                SetProperty(ref _isOn, value);
                // The On/Off label is recomputed on every assignment, even when SetProperty
                // reports no change.
                ConfigurationValue = _isOn ? AppResources.LabelOn : AppResources.LabelOff;
            }
        }

        public bool IsDeviceLocationSettingInfo
        {
            get => _isDeviceLocationSettingInfo;
            set => SetProperty(ref _isDeviceLocationSettingInfo, value);
        }

        public bool IsStateEventLCDVisible
        {
            get => _isStateEventLCDVisible;
            set
            {
                SetProperty(ref _isStateEventLCDVisible, value);
            }
        }

        public string? LCDDescription
        {
            get => _lCDDescription;
            set => SetProperty(ref _lCDDescription, value);
        }

        public bool IsLCDDescriptionForStateRuntimeVisible
        {
            get => _isLCDDescriptionForStateRuntimeVisible;
            set => SetProperty(ref _isLCDDescriptionForStateRuntimeVisible, value);
        }

        public string? LCDStateRuntimeOptionsSelected
        {
            get => _lCDStateRuntimeOptionsSelected;
            set
            {
                // A null value is ignored, and so is the current value. Reassigning an unchanged
                // selection from an incoming message therefore neither raises a notification nor
                // republishes.
                if (value != null && value != _lCDStateRuntimeOptionsSelected)
                {
                    _lCDStateRuntimeOptionsSelected = value;
                    OnPropertyChanged(nameof(LCDStateRuntimeOptionsSelected));
                    Messenger.Current.Publish(new UpdateLcdPercentTime(value));
                }
            }
        }

        public string? LCDSensorUnits
        {
            get => _lCDSensorUnits;
            set
            {
                // This view model also subscribes to UpdateLcdSensorUnits. If its own published
                // message comes back through that subscription, the value equals the field and
                // nothing is published again.
                if (value != null && value != _lCDSensorUnits)
                {
                    SetProperty(ref _lCDSensorUnits, value);
                    Messenger.Current.Publish(new UpdateLcdSensorUnits(value));
                }
            }
        }

        public ObservableCollection<string>? LCDStateRuntimeOptions
        {
            get => _lcdStateRuntimeOptions;
            set
            {
                _lcdStateRuntimeOptions = value;
                OnPropertyChanged(nameof(LCDStateRuntimeOptions));
            }
        }

        public bool IsLCDEventEntryEnabled
        {
            get => _isLCDEventEntryEnabled;
            set => SetProperty(ref _isLCDEventEntryEnabled, value);
        }

        public bool IsLCDEventEntryVisible
        {
            get => _isLCDEventEntryVisible;
            set => SetProperty(ref _isLCDEventEntryVisible, value);
        }

        public ObservableCollection<DerivedSeriesItem> CombinedDerivedSeriesList
        {
            get => _combinedDerivedSeriesList;
            set => SetProperty(ref _combinedDerivedSeriesList, value);
        }

        public bool IsCombinedDerivedSeriesListVisible
        {
            get => _isCombinedDerivedSeriesListVisible;
            set => SetProperty(ref _isCombinedDerivedSeriesListVisible, value);
        }

        public bool IsRawPulseLCDVisible
        {
            get => _isRawPulseLCDVisible;
            set => SetProperty(ref _isRawPulseLCDVisible, value);
        }

        public bool PreviousIsRawPulseLCDVisibleValue
        {
            get => _previousIsRawPulseLCDVisibleValue;
            set => SetProperty(ref _previousIsRawPulseLCDVisibleValue, value);
        }

        public bool PreviousIsStateEventLCDVisible
        {
            get => _previousIsStateEventLCDVisible;
            set => SetProperty(ref _previousIsStateEventLCDVisible, value);
        }

        public bool IsSwitchEnabled => IsPropertyEditable && !IsViewMode;

        public int MaxLengthOfLCDSensorUnits
        {
            get => _maxLengthOfLCDSensorUnits;
            set => SetProperty(ref _maxLengthOfLCDSensorUnits, value);
        }

        public DerivedSeriesItem? CombinedDerivedSeriesSelected
        {
            get => _combinedDerivedSeriesSelected;
            set
            {
                // SetProperty returns false for the item already selected. Reselecting it
                // therefore does not reset the raw-pulse units or the scale, and clearing the
                // selection to null leaves them unchanged.
                if (SetProperty(ref _combinedDerivedSeriesSelected, value) && value != null)
                {
                    OnCombinedDerivedSeriesSelected(value);
                }
            }
        }

        public string? LCDRawPulseSensorUnits
        {
            get => _lCDRawPulseSensorUnits;
            set
            {
                if (value != null && value != _lCDRawPulseSensorUnits)
                {
                    SetProperty(ref _lCDRawPulseSensorUnits, value);
                    Messenger.Current.Publish(new UpdateLcdRawPulseSensorUnits(value));
                }
            }
        }

        public float LCDScale
        {
            get => _lCDScale;
            set
            {
                // Exact float comparison: a message is published only when the scale differs from
                // the stored value.
                if (value != _lCDScale)
                {
                    SetProperty(ref _lCDScale, value);
                    Messenger.Current.Publish(new UpdateLcdScaleForSeries(value));
                }
            }
        }

        public bool IsWithUnitsVisible
        {
            get => _isWithUnitsVisible;
            set => SetProperty(ref _isWithUnitsVisible, value);
        }

        /// <summary>
        /// Defaults are applied before the subscriptions are made, so the switch state comes from
        /// the device and not from a message.
        /// </summary>
        public LCDConfigViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            SetDefaultValues();
            Messenger.Current.Subscribe<UpdateLcdScale>(OnUpdateLcdScale);
            Messenger.Current.Subscribe<UpdateLcdSensorUnits>(OnUpdateLcdSensorUnits);
        }

        private void OnCombinedDerivedSeriesSelected(DerivedSeriesItem selectedItem)
        {
            // Assigning through the public setters publishes the item's units and scale whenever
            // they differ from the current values. Units fall back to an empty string and the
            // scale falls back to 1.
            LCDRawPulseSensorUnits = selectedItem?.Units ?? string.Empty;
            LCDScale = selectedItem?.LcdScale ?? 1F;
        }

        private void OnUpdateLcdSensorUnits(UpdateLcdSensorUnits unit)
        {
            LCDSensorUnits = unit.LCDSensorUnits;
        }

        public override async void SetDefaultValues()
        {
            base.SetDefaultValues();
            // The LCD counts as on when stealth mode is off. If the property is missing or is not
            // a bool property, IsOn keeps its current value.
            if (GalraLio.Session.ConnectedDevice.Device.Properties.TryGetValue("StealthMode", out var prop))
            {
                if (prop is IDeviceProperty<bool> boolProp)
                    IsOn = !boolProp.Value;
            }

            MaxLengthOfLCDSensorUnits = 3;
        }

        private void OnUpdateLcdScale(UpdateLcdScale msg)
        {
            // The chained assignment also records this visibility as the value to restore after
            // the switch is toggled off and on.
            PreviousIsStateEventLCDVisible = IsStateEventLCDVisible = msg.IsStateEventLCDVisible;
            LCDDescription = msg.LCDDescription;
            IsLCDDescriptionForStateRuntimeVisible = msg.IsLCDDescriptionForStateRuntimeVisible;
            LCDStateRuntimeOptions = msg.LCDStateRuntimeOptions;
            // A null selection in the message leaves the current selection in place, because the
            // setter ignores null.
            LCDStateRuntimeOptionsSelected = msg.LCDStateRuntimeOptionsSelected;
            LCDSensorUnits = msg.LCDSensorUnits;
            IsLCDEventEntryEnabled = msg.IsLCDEventEntryEnabled;
            IsLCDEventEntryVisible = msg.IsLCDEventEntryVisible;
            CombinedDerivedSeriesList = msg.CombinedDerivedSeriesList;
            IsCombinedDerivedSeriesListVisible = msg.IsCombinedDerivedSeriesListVisible;
            PreviousIsRawPulseLCDVisibleValue = IsRawPulseLCDVisible = msg.IsRawPulseLCDVisible;
            // Selecting the series runs OnCombinedDerivedSeriesSelected, which sets the raw-pulse
            // units and the scale from the item. The next line then replaces those units with the
            // message's value, unless that value is null. The scale stays as the item's.
            CombinedDerivedSeriesSelected = msg.CombinedDerivedSeriesSelected;
            LCDRawPulseSensorUnits = msg.LCDRawPulseSensorUnits;
            IsWithUnitsVisible = msg.IsWithUnitsVisible;
        }

        /// <summary>
        /// No-op: this cell writes its state to the device in Validate and Toggled instead.
        /// </summary>
        public override void UpdateValues(BL.Messages.DeviceConfigurationValuesUpdatedMessage? message = null)
        {
        }

        public override void SaveProperty()
        {
        }

        public override bool Validate()
        {
            // Stealth mode is stored as the inverse of the switch. Validation never fails.
            GalraLio.Session.ConnectedDevice.Device.Properties.SetValue("StealthMode", !IsOn);
            return true;
        }

        internal async void Toggled(bool toggled)
        {
            IsOn = toggled;
            if (!IsOn)
            {
                // Both sections are hidden by assigning false, and the Previous* values are left
                // untouched so they can be restored later.
                IsRawPulseLCDVisible = IsStateEventLCDVisible = IsOn;
            }
            else
            {
                //restore the previous value
                IsRawPulseLCDVisible = PreviousIsRawPulseLCDVisibleValue;
                IsStateEventLCDVisible = PreviousIsStateEventLCDVisible;
            }


            // The first entry of DeviceProperties names the device property to update. The cast
            // throws InvalidCastException if that property is not an IDeviceProperty<bool>.
            if (DeviceProperties != null && DeviceProperties.Any())
                ((IDeviceProperty<bool>)GalraLio.Session.ConnectedDevice.Device[DeviceProperties[0].PropertyName]!).Value = _isInverted ? !IsOn : IsOn;
        }
    }
}
