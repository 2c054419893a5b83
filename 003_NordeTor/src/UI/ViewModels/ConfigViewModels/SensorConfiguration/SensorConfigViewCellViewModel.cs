/*
 * Backs one sensor-channel section of a device configuration screen. It is built from a config
 * dictionary and the connected device's channel with the matching ordinal, and it owns an alarm
 * configuration plus custom sensor configuration view models created by name. The constructor
 * reads settings and sensor IDs, builds the child configurations, then SetDefaultValues pushes
 * channel values into them. Later, UpdateValues refreshes them from configuration-updated messages
 * that NeedsUpdate lets through. Changing IsLoggingEnabled after construction writes a cloned
 * channel to the device and publishes a ".Sensor.Enabled" update, which sections with DependsOn
 * use to re-check their logging; Takedown undoes the subscriptions made at construction.
 */
using CommunityToolkit.Maui.Core.Extensions;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Converters;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.AnalyticsService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using LorraVex.Utilities;
using System.ComponentModel;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;

public class SensorConfigViewCellViewModel : ConfigViewCellViewModel, IDeviceConfigurationSection
{
    private readonly AnalyticsDispatcher _analyticsDispatcher;

    /// <summary>
    /// Child sensor configuration view models, keyed by the name listed under the
    /// CustomConfigurations config entry; a name listed twice makes Add throw in
    /// PopuplateCustomConfigurations.
    /// </summary>
    private readonly Dictionary<string, ISensorConfiguration> _customConfigurations = [];

    /// <summary>
    /// Maps each name allowed in CustomConfigurations to the type created for it. A name missing
    /// here makes the lookup in PopuplateCustomConfigurations throw KeyNotFoundException. Each type
    /// needs a constructor taking this view model and the config dictionary, because
    /// Activator.CreateInstance passes exactly those two arguments.
    /// </summary>
    private readonly Dictionary<string, Type> _configurationVMMappings = new() {
        { "CO2AltitudeConfig", typeof(CO2AltitudeConfig) },
        { "DynamicSensorConfig", typeof(DynamicSensorConfig) },
        { "SCTempCompensationConfig", typeof(SCTempCompensationConfig) },
        { "TDSConstantConfig", typeof(TDSConstantConfig) },
        { "SalinityConfig", typeof(DissolvedOxygenViewModel) },
        { "WaterLevelParametersConfig", typeof(WaterLevelParametersConfig) },
        { "ECConductivityCalibration", typeof(ECConductivityCalibration) },
        { "FreshWaterDOCalibrationConfig", typeof(FreshWaterDOCalibrationConfig) }
    };

    public AlarmConfiguration SensorAlarmConfiguration
    {
        get => _sensorAlarmConfiguration;
        set => SetProperty(ref _sensorAlarmConfiguration, value);
    }

    public string SensorName
    {
        get => _sensorName;
        set => SetProperty(ref _sensorName, value);
    }

    public int SensorNameMaxLength
    {
        get => _sensorNameMaxLength;
        set
        {
            SetProperty(ref _sensorNameMaxLength, value);
        }
    }

    public int Ordinal
    {
        get => _ordinal;
        set => SetProperty(ref _ordinal, value);
    }

    /// <summary>
    /// Reacts only to a real change. While the constructor runs, the new value is stored without
    /// calling UpdateConfigurationsState, so initial loading neither writes the channel back nor
    /// publishes messages.
    /// </summary>
    public bool IsLoggingEnabled
    {
        get => _isLoggingEnabled;
        set
        {
            if (_isLoggingEnabled != value)
            {
                SetProperty(ref _isLoggingEnabled, value);
                if (!_isInitializing)
                {
                    UpdateConfigurationsState();
                }
            }
        }
    }

    /// <summary>
    /// When true, logging counts as on whatever the channel's own flag says (see SetDefaultValues
    /// and UpdateValues). On some loggers CheckIfLoggingCanBeDisabled recomputes it from the
    /// DependsOn channels.
    /// </summary>
    public bool LoggingAlwaysEnabled
    {
        get => _loggingAlwaysEnabled;
        set => SetProperty(ref _loggingAlwaysEnabled, value);
    }

    public string CustomInfoLogging
    {
        get => _customInfoLogging;
        set => SetProperty(ref _customInfoLogging, value);
    }

    /// <summary>
    /// Sensor ID configured for this channel, -1 until a matching channel is found. ConnectedSID is
    /// the detected sensor, and the two can differ until ViewModeChanged or SensorListChanged
    /// brings them together.
    /// </summary>
    public int SelectedSID
    {
        get => _selectedSID;
        set => SetProperty(ref _selectedSID, value);
    }

    public int ConnectedSID
    {
        get => _connectedSID;
        set => SetProperty(ref _connectedSID, value);
    }

    public string CommandParam
    {
        get => _commandParam;
        set => SetProperty(ref _commandParam, value);
    }

    public string SectionHeader
    {
        get => _sectionHeader;
        set => SetProperty(ref _sectionHeader, value);
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }

    /// <summary>
    /// The expander opens only when editing is allowed and the screen is not in view-only mode.
    /// </summary>
    public bool IsExpanderEnabled => IsControlEnableForEditing && !IsViewMode;

    #region Private Members

    /// <summary>
    /// True only while the constructor runs; it suppresses the side effects of the IsLoggingEnabled
    /// setter.
    /// </summary>
    private readonly bool _isInitializing;

    /// <summary>
    /// Read from the optional IsDynamic config entry and false when that entry is absent. It gates
    /// sensor re-selection in ViewModeChanged and is passed to CheckIfDumbSensor.
    /// </summary>
    private readonly bool _isDynamic;

    private int _ordinal = -1;

    /// <summary>
    /// Values from the DependsOn entry, passed to ChannelBy to find the channels this one depends
    /// on. It is null when the entry is absent, which makes CheckIfLoggingCanBeDisabled do nothing.
    /// </summary>
    private byte[] _dependsOn;

    private int _selectedSID = -1;

    private int _connectedSID = -1;

    /// <summary>
    /// Copied from DynamicSensorConfig when the sensor changes; when set, SaveProperty shows the
    /// burst logging reset notice.
    /// </summary>
    private bool _resetBurstLogging;

    private AlarmConfiguration _sensorAlarmConfiguration;

    private string _sensorName;

    private int _sensorNameMaxLength;

    private bool _isLoggingEnabled;

    private bool _loggingAlwaysEnabled;

    private string _customInfoLogging;

    private string _commandParam;

    private string _sectionHeader;

    private bool _isSelected;

    private bool _isVisible = true;

    #endregion 

    #region Constructor

    /// <summary>
    /// Order matters here. Ordinal must be set before the channel lookup, and the sensor IDs before
    /// the visibility switch. The children must exist before SetDefaultValues calls into them. The
    /// Ordinal and LoggingAlwaysEnabled entries are required: a missing key throws
    /// KeyNotFoundException, and a malformed value throws from Convert or bool.Parse.
    /// </summary>
    public SensorConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        _isInitializing = true;

        _analyticsDispatcher = Bootstrapper.Container.GetInstance<AnalyticsDispatcher>();

        Ordinal = Convert.ToInt32(config["Ordinal"]);

        Messenger.Current.Subscribe<SensorInfoMessage>(SensorListChanged);

        Messenger.Current.Subscribe<ChannelParameterSetMessage>(ChannelParameterSet);

        if (Config.ContainsKey("CustomMessage"))
        {
            // The config holds a resource key rather than text; ResourceManager.GetString returns
            // null for an unknown key.
            CustomInfoLogging = AppResources.ResourceManager.GetString(Config["CustomMessage"].ToString());
        }

        if (Config.ContainsKey("IsDynamic"))
        {
            _isDynamic = bool.Parse(Config["IsDynamic"].ToString());
        }

        LoggingAlwaysEnabled = bool.Parse(Config["LoggingAlwaysEnabled"].ToString());

        if (config.ContainsKey("MaxSensorNameLength"))
        {
            SensorNameMaxLength = int.Parse(config["MaxSensorNameLength"].ToString());
        }
        else
        {
            // Default limit when the config gives none.
            SensorNameMaxLength = 100;
        }

        if (config.ContainsKey("DependsOn"))
        {
            // Each entry goes through Convert.ToByte, so a value outside 0..255 throws
            // OverflowException.
            _dependsOn = [.. ((List<object>)config["DependsOn"]).Select(x => Convert.ToByte(x))];
            // IsLoggingEnabled is still false at this point, so only the IsUSeriesLogger branch
            // can change anything. That branch sets LoggingAlwaysEnabled, replacing the value just
            // read from config, and SetDefaultValues honours it later.
            CheckIfLoggingCanBeDisabled();
        }

        var device = GalraLio.Session.ConnectedDevice.Device;
        // Looks up the device channel whose Ordinal matches this section; if none matches, both
        // sensor IDs stay at -1.
        var channel = device.Properties.Channels.FirstOrDefault(c => c.Value.Ordinal == Ordinal)?.Value;
        if (channel != null)
        {
            // Analog loggers track the configured and connected sensors separately on a sensor
            // port, and either may be null. Other devices report only a configured ID, which is
            // used for both.
            if (device.IsAnalogLogger())
            {
                var sensorPort = device.Properties.SensorPort(channel);
                if (sensorPort.Value.ConfiguredSensor != null)
                {
                    SelectedSID = sensorPort.Value.ConfiguredSensor.SensorID;
                }
                if (sensorPort.Value.ConnectedSensor != null)
                {
                    ConnectedSID = sensorPort.Value.ConnectedSensor.SensorID;
                }
            }
            else
            {
                SelectedSID = ConnectedSID = channel.ConfiguredSensorId;
            }
        }

        // Four sensor IDs are shown only for certain soil types; for example, with
        // SoilType.Moisture ID 86 is visible and 85 is hidden. Any other ID keeps IsVisible at its
        // default of true.
        switch (SelectedSID)
        {
            case 85:
                IsVisible = device.Properties.SoilType.Value != SoilType.Moisture;
                break;
            case 86:
                IsVisible = device.Properties.SoilType.Value == SoilType.Moisture;
                break;
            case 278:
                IsVisible = device.Properties.SoilType.Value == SoilType.Conductivity;
                break;
            case 279:
                IsVisible = device.Properties.SoilType.Value == SoilType.Salinity;
                break;
        }

        // Must run before SetDefaultValues, which dereferences SensorAlarmConfiguration and
        // iterates the children.
        PopuplateCustomConfigurations();

        SetDefaultValues();

        SectionHeader = AppUtilities.GetSectionHeaderTextFromKey("Sensor", Config);

        _isInitializing = false;
    }

    #endregion

    #region Public Helper Methods

    /// <summary>
    /// This method will set the default values for the viewmodel properties
    /// </summary>
    public override void SetDefaultValues()
    {
        // The section is editable only in fixed logging mode.
        IsEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Fixed;

        var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;
        SensorName = channel.ChannelName;

        // For example, LoggingAlwaysEnabled true with the channel flag false still gives enabled.
        // When this runs after construction, a real change goes through UpdateConfigurationsState
        // and writes the channel back.
        bool enableLogging = LoggingAlwaysEnabled || channel.IsLoggingEnabled;

        if (enableLogging != IsLoggingEnabled)
        {
            IsLoggingEnabled = LoggingAlwaysEnabled || channel.IsLoggingEnabled;
        }

        // A derived channel that is enabled but not logging is switched on, overriding the value
        // just computed.
        if (channel.IsDerived && channel.ChannelEnabled && !channel.IsLoggingEnabled)
        {
            IsLoggingEnabled = channel.ChannelEnabled;
        }

        // Each child is reset, refreshed, and then given the new logging state, with an empty
        // message.
        foreach (var key in _customConfigurations.Keys)
        {
            _customConfigurations[key].SetDefaultValues();
            _customConfigurations[key].UpdateValues();
            _customConfigurations[key].UpdateState(IsLoggingEnabled, "");
        }

        // The alarm section's state comes from GetAlarmState, which depends on the
        // IsLoggingEnabled value settled above.
        SensorAlarmConfiguration.SetDefaultValues();
        SensorAlarmConfiguration.UpdateValues();
        SensorAlarmConfiguration.UpdateState(GetAlarmState());


    }

    /// <summary>
    /// This method needs to be overwritten to invoke functionality while Saving.
    /// This method will be invoked when saving the configurations (pressing done button)
    /// </summary>
    public override void SaveProperty()
    {
        // Its result is not used here; it only refreshes IsError. The children's own Validate
        // below is what can stop the save.
        Validate();

        var device = GalraLio.Session.ConnectedDevice.Device;
        var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;
        foreach (var key in _customConfigurations.Keys)
        {
            // The first child that reports invalid data shows its message and aborts the whole
            // save before anything is written to the device.
            var retVal = _customConfigurations[key].Validate();
            if (!retVal.Item1)
            {
                DialogService.ShowMessage(AppResources.TitleInvalidData, retVal.Item2, "", AppResources.ButtonOK);
                return;
            }
        }

        // Saving is blocked for sensor ID 34 on a model matched by IsMX2001 when logging is off
        // and the device's WaterDensity is 0.
        bool showMXWaterTempUpdateError = SelectedSID == 34 &&
                        UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value) &&
                        !IsLoggingEnabled &&
                        device.Properties.WaterDensity.Value == 0;

        if (showMXWaterTempUpdateError)
        {
            DialogService.ShowMessage(AppResources.TitleWaterTempRequired, AppResources.MessageWaterTempRequired, "", AppResources.ButtonOK);
            return;
        }

        // Edits go onto a clone, which is then assigned as a whole to the channel property via
        // ChannelBy.
        var channelClone = (Channel)channel.Clone();


        channelClone.IsLoggingEnabled = IsLoggingEnabled;
        channelClone.ChannelName = SensorName;
        device.Properties.ChannelBy(channel.ChannelId, "").Value = channelClone;

        // Children and alarms are saved only after the channel itself has been written.
        foreach (var key in _customConfigurations.Keys)
        {
            _customConfigurations[key].SaveTapped();
        }

        //Save the alarm configuration
        SensorAlarmConfiguration.SaveTapped();

        if (_resetBurstLogging)
        {
            DialogService.ShowMessage(AppResources.TitleSelectedSensorChanged, AppResources.MessageResetBurstLoggingConfig, "", AppResources.ButtonOK);
        }

        // Sections with DependsOn pick this up in NeedsUpdate and re-check whether their logging
        // can stay as it is.
        GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(".Sensor.Enabled", channel.ChannelId));

        _analyticsDispatcher.RecordEvent(
            "Alarm_Mode",
            new Dictionary<string, string>
        {
            { "Scene", "Connected" },
        });

    }

    #endregion

    /// <summary>
    /// Called when the name text changes. It writes the name and current logging flag to the device
    /// immediately through a cloned channel, without waiting for SaveProperty. On devices with
    /// dynamic channels, ChannelEnabled also follows the logging flag.
    /// </summary>
    internal void SensorNameChanged(string newTextValue)
    {
        SensorName = newTextValue;
        var device = GalraLio.Session.ConnectedDevice.Device;
        var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;
        var channelClone = (Channel)channel.Clone();
        channelClone.IsLoggingEnabled = IsLoggingEnabled;
        channelClone.ChannelName = SensorName;
        if (device.HasDynamicChannels())
        {
            channelClone.ChannelEnabled = IsLoggingEnabled;
        }
        device.Properties.ChannelBy(channel.ChannelId, "").Value = channelClone;
    }

    /// <summary>
    /// Only dynamic sections react. When view mode is left and the selected sensor differs from the
    /// connected one, the selection snaps back to the connected sensor. Every child and the alarm
    /// section are told of it before the values are refreshed.
    /// </summary>
    protected override void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
    {
        base.ViewModeChanged(obj);
        if (!_isDynamic)
        {
            return;
        }

        if (!obj.IsViewMode && SelectedSID != ConnectedSID)
        {
            SelectedSID = ConnectedSID;
            short _selected = Convert.ToInt16(SelectedSID);
            _customConfigurations.Values.ForEach(s => s.UpdateSensor(_selected));
            SensorAlarmConfiguration.UpdateSensor(_selected);
            UpdateValues();
        }
    }

    /// <summary>
    /// Creates the alarm configuration and the children named under CustomConfigurations, and
    /// subscribes this view model to their change events; Takedown removes those subscriptions.
    /// AlarmConfigurationChanged is assigned rather than added, so it replaces any earlier handler.
    /// </summary>
    private void PopuplateCustomConfigurations()
    {
        // Instatiate the sensor alarm configuration 
        SensorAlarmConfiguration = new AlarmConfiguration(this, Config, DeviceProperties);
        SensorAlarmConfiguration.SensorConfigurationChanged += SensorConfigurationChanged;
        SensorAlarmConfiguration.AlarmConfigurationChanged = AlarmConfigurationChanged_Handler;

        if (Config.ContainsKey("CustomConfigurations"))
        {
            var customCollections = Config["CustomConfigurations"] as List<object>;
            foreach (var viewModel in customCollections)
            {
                // Each child is built by reflection with this view model and the config as
                // constructor arguments. An unmapped name throws, and a type that is not an
                // ISensorConfiguration yields null from the as cast.
                var vm = Activator.CreateInstance(_configurationVMMappings[viewModel.ToString()], [this, Config]) as ISensorConfiguration;
                vm.SensorConfigurationChanged += SensorConfigurationChanged;
                _customConfigurations.Add(viewModel.ToString(), vm);
            }
        }
    }

    /// <summary>
    /// Any alarm change is saved at once rather than waiting for SaveProperty.
    /// </summary>
    private void AlarmConfigurationChanged_Handler(IAlarmConfiguration obj)
    {
        SensorAlarmConfiguration.SaveTapped();
    }

    /// <summary>
    /// Converts a value into the unit system chosen in Preferences.Units, where 0 selects US units.
    /// The channel's ScalingRange entry in the spec's SensorRanges tells whether the value is
    /// already in US units; with no ranges it is taken as SI. For example, SI input with Units 0
    /// goes through ToUS, US input with any other setting goes through ToSI, and when the systems
    /// match the value is returned unchanged.
    /// </summary>
    public double ConvertUnits(ISensorSpec sensorSpec, IChannel channel, double value)
    {
        //Special case for water depth on MX2001
        if (SelectedSID == 42 && UtilityMethods.IsMX2001(GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value))
        {
            // For sensor ID 42 on an IsMX2001 model, the water depth unit is used instead of the
            // channel's unit, and the value is treated as SI.
            return Preferences.Units == 0 ? Units.WaterDepth.ToUS(value, true) : value;
        }

        bool isUSUnits = false;
        if (sensorSpec.SensorRanges.Any())
        {
            // ScalingRange is used as an index, so it must fall within SensorRanges.
            isUSUnits = sensorSpec.SensorRanges[channel.ScalingRange].IsUSUnits;
        }

        return isUSUnits ?
                Preferences.Units == 0 ? value : channel.Unit.ToSI(value, true) :
                Preferences.Units == 0 ? channel.Unit.ToUS(value, true) : value;
    }

    /// <summary>
    /// This method returns the ViewModel associated with the custom control
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public ISensorConfiguration GetCustomConfigVM(string key)
    {
        // Returns null for an unknown key instead of throwing.
        if (_customConfigurations.ContainsKey(key))
        {
            return _customConfigurations[key];
        }

        return null;
    }
  
    /// <summary>
    /// Decides for UpdateValues whether a message key warrants a refresh; a null or empty key and
    /// the logging mode keys always do. It also has side effects. A soil type change re-applies
    /// visibility and sets logging to match for the four soil-dependent IDs. A .Sensor.Enabled
    /// change re-runs the dependency check without a full refresh.
    /// </summary>
    private bool NeedsUpdate(string keyChanged)
    {
        if (string.IsNullOrEmpty(keyChanged) || keyChanged.IsEqualsToAny("LoggingMode.AlarmMode", "LoggingMode"))
        {
            return true;
        }

        if (keyChanged == "SoilType")
        {
            var device = GalraLio.Session.ConnectedDevice.Device;

            switch (SelectedSID)
            {
                case 85:
                    // Assigning IsLoggingEnabled here can trigger UpdateConfigurationsState, which
                    // publishes its own .Sensor.Enabled message.
                    IsLoggingEnabled = IsVisible = device.Properties.SoilType.Value != SoilType.Moisture;
                    break;
                case 86:
                    IsLoggingEnabled = IsVisible = device.Properties.SoilType.Value == SoilType.Moisture;
                    break;
                case 278:
                    IsLoggingEnabled = IsVisible = device.Properties.SoilType.Value == SoilType.Conductivity;
                    break;
                case 279:
                    IsLoggingEnabled = IsVisible = device.Properties.SoilType.Value == SoilType.Salinity;
                    break;
                // Other sensors ignore soil type changes.
                default:
                    return false;
            }

            return true;
        }

        if (keyChanged == ".Sensor.Enabled")
        {
            // Sensor logging has been changed, we need to check if the dependent sensor can be disabled or not.
            CheckIfLoggingCanBeDisabled();

            return false;
        }

        return false;
    }

    /// <summary>
    /// Call this when the section is discarded. It mirrors the subscriptions made in the
    /// constructor and PopuplateCustomConfigurations, so the messenger and the children stop
    /// calling back into this instance.
    /// </summary>
    public override void Takedown()
    {
        base.Takedown();
        Messenger.Current.Unsubscribe<SensorInfoMessage>(SensorListChanged);

        Messenger.Current.Unsubscribe<ChannelParameterSetMessage>(ChannelParameterSet);

        SensorAlarmConfiguration.SensorConfigurationChanged -= SensorConfigurationChanged;
        SensorAlarmConfiguration.Takedown();

        foreach (var key in _customConfigurations.Keys)
        {
            _customConfigurations[key].SensorConfigurationChanged -= SensorConfigurationChanged;
            _customConfigurations[key].Takedown();
        }
    }

    /// <summary>
    /// Updates the configurations state based on logging isebable state.
    /// </summary>
    private void UpdateConfigurationsState()
    {
        // Runs on every IsLoggingEnabled change after construction. SensorNameChanged is reused to
        // write the logging flag to the device first, so the children and alarm state below see
        // the new value.
        SensorNameChanged(SensorName);
        var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;
        var device = GalraLio.Session.ConnectedDevice.Device;

        // Special case for MX2001 ambient temp to update the channel.IsLogEnable value.
        if (UtilityMethods.IsMX2001(device.Properties.ModelNumber.Value) && channel.SensorSpec.SensorType == SensorType.AmbientTemperature)
        {
            var ambientTempChannel = (Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.WaterTemperature).Value;
            ambientTempChannel.IsLoggingEnabled = IsLoggingEnabled;
        }

        // Children keep their current message while taking the new state.
        _customConfigurations.Values.ForEach(c => c.UpdateState(IsLoggingEnabled, c.ConfigMessage));
        SensorAlarmConfiguration.UpdateState(GetAlarmState());

        NotifyUIForUpdate();
        Validate();

        // Other sections react to this in NeedsUpdate by re-running their dependency checks.
        var message = new DeviceConfigurationValuesUpdatedMessage(".Sensor.Enabled", channel.ChannelId);
        GalraLio.AppMessenger.Publish(message);
    }

    /// <summary>
    /// Refreshes from the device. It returns early when no device is connected, when UniqueStr
    /// differs from the device's model-serial string, before the alarm configuration exists, or
    /// when NeedsUpdate rejects the message key. A null message always refreshes.
    /// </summary>
    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
    {
        if (GalraLio.Session.ConnectedDevice == null)
        {
            return;
        }

        var device = GalraLio.Session.ConnectedDevice.Device;

        // For example, model "A" with serial "7" gives "A-7".
        if (UniqueStr != $"{device.Properties.ModelNumber.Value}-{device.Properties.SerialNumber.Value}")
        {
            return;
        }

        if (SensorAlarmConfiguration == null)
        {
            return;
        }

        if (message != null && !NeedsUpdate(message.KeyChanged))
        {
            return;
        }

        var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;

        IsEnabled = device.Properties.LoggingMode.Value == LoggingMode.Fixed;

        // Update sensor index to update the sensor name label on the view
        SelectedSID = channel.ConfiguredSensorId;
        SensorName = channel.ChannelName;

        // Same combination as in SetDefaultValues, but without its derived-channel rule.
        var isComponentEnabled = LoggingAlwaysEnabled || channel.IsLoggingEnabled;
        if (isComponentEnabled != IsLoggingEnabled)
        {
            IsLoggingEnabled = isComponentEnabled;
        }
        foreach (var key in _customConfigurations.Keys)
        {
            _customConfigurations[key].UpdateValues();
            _customConfigurations[key].UpdateState(IsLoggingEnabled, _customConfigurations[key].ConfigMessage);
        }

        SensorAlarmConfiguration.UpdateValues();
        SensorAlarmConfiguration.UpdateState(GetAlarmState());

        NotifyUIForUpdate();
        Validate();
    }

    /// <summary>
    /// Refreshes the connected ID when this ordinal is in the changed list; in view mode the
    /// selection is left alone. IDs 0, 253 and 254 do not replace the selection, while 255 and any
    /// other ID do. For example, connecting ID 20 selects 20, while connecting 254 keeps the
    /// previous selection. The connected ID is then passed to the children and the alarm section as
    /// a byte.
    /// </summary>
    private void SensorListChanged(SensorInfoMessage obj)
    {
        if (obj.ListOfChangedSensorsOrdinals.Contains(_ordinal))
        {
            var sensorPort = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item2;
            ConnectedSID = sensorPort.ConnectedSensor.SensorID;

            if (IsViewMode)
            {
                return;
            }

            if (ConnectedSID.IsEqualsToAny(254, 255, 0) || ConnectedSID == 253)
            {
                if (ConnectedSID == 255)
                {
                    SelectedSID = ConnectedSID;
                }
            }
            else
            {
                SelectedSID = ConnectedSID;
            }

            byte _connected = Convert.ToByte(ConnectedSID);
            _customConfigurations.Values.ForEach(s => s.UpdateSensor(_connected));
            SensorAlarmConfiguration.UpdateSensor(_connected);
        }
    }

    /// <summary>
    /// This method will update configurations when a channel is updated via ChannelParametersSetMessage messae in LorraVex
    /// </summary>
    /// <param name="message"></param>
    private void ChannelParameterSet(ChannelParameterSetMessage message)
    {
        // Reacts only to messages for this section's ordinal.
        if (message != null && Ordinal == message.Ordinal)
        {
            //Since Sensor PAR config viewModel is not subscribed to Channel Parameter Set, Following code block will update the configurations for dynamic sensors.
            foreach (var configViewModel in _customConfigurations.Values)
            {
                configViewModel.SetDefaultValues();
                configViewModel.UpdateValues();
            }
        }
    }

    /// <summary>
    /// Alarms are enabled only when CheckIfDumbSensor does not flag the selected sensor, the logger
    /// is in fixed mode, and logging is on. The message names the first failing condition in that
    /// order, with different wording in file view mode, and stays empty when all conditions hold.
    /// </summary>
    private Tuple<bool, string> GetAlarmState()
    {
        bool isValidSensor = !AppUtilities.CheckIfDumbSensor(SelectedSID, _isDynamic);

        bool isDataMode = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Fixed;
        bool isEnabled = isValidSensor && isDataMode && IsLoggingEnabled;

        string message = string.Empty;
        if (!isValidSensor)
        {
            message = IsHoboFileViewMode ? AppResources.MessageChannelNotConfigured : AppResources.MessageValidSensorNotSelectedForFixed;
        }
        else if (!IsLoggingEnabled)
        {
            message = IsHoboFileViewMode ? AppResources.MessageSensorDisabled : AppResources.LabelSensorDisabledPleaseEnableSensorLoggingAlarms;
        }
        else if (!isDataMode)
        {
            message = IsHoboFileViewMode ? AppResources.MessageBurstModelEnabled : AppResources.LabelBurstModeEnabled;
        }

        return new Tuple<bool, string>(isEnabled, message);
    }

    /// <summary>
    /// This method can be overriden to provide a custom validation functionality
    /// </summary>
    public override bool Validate()
    {
        // Children are checked until the first failure; once IsError is set, the rest are skipped.
        // If the alarm section is enabled, its result then replaces IsError.
        IsError = false;

        foreach (var config in _customConfigurations)
        {
            if (!IsError)
            {
                IsError = !config.Value.ValidateUI();
            }
        }

        if (SensorAlarmConfiguration.IsEnabled)
        {
            IsError = !SensorAlarmConfiguration.ValidateUI();
        }

        CompareErrorStateAndPublishMessage();

        return !IsError;
    }

    /// <summary>
    /// Handles change events from every child and from the alarm section. Only a
    /// DynamicSensorConfig change copies its sensor IDs and burst flag, saves it, and, outside view
    /// mode, re-applies the alarm limits in the current unit system. Every change ends in Validate.
    /// </summary>
    private void SensorConfigurationChanged(object sender, ISensorConfiguration configuration)
    {
        if (configuration is DynamicSensorConfig dynamicConfig)
        {
            SelectedSID = dynamicConfig.SelectedSID;
            ConnectedSID = dynamicConfig.ConnectedSID;
            _resetBurstLogging = dynamicConfig.ResetBurstLogging;

            //this model will save the alarm values to the corresponding parameters
            dynamicConfig.SaveTapped();

            var channel = AppUtilities.GetChannelAndSensorPortByOrdinal(Ordinal).Item1;

            if (!IsViewMode)
            {
                // Both limits go through ConvertUnits with the newly selected sensor's spec, so
                // they follow the user's unit preference.
                var updatedAlarmConfiguration = dynamicConfig.GetDynamicSensorConfiguration();
                var low = ConvertUnits(dynamicConfig.SelectedSensorSpec, channel, updatedAlarmConfiguration.Item1);
                var high = ConvertUnits(dynamicConfig.SelectedSensorSpec, channel, updatedAlarmConfiguration.Item2);
                var units = updatedAlarmConfiguration.Item3;
                SensorAlarmConfiguration.UpdateAlarmRange(low, high, units);
                SensorAlarmConfiguration.UpdateState(GetAlarmState());
            }

            NotifyUIForUpdate();
            // The header follows the channel's configured sensor ID after the save, falling back
            // to the not-configured text when CheckIfDumbSensor flags it.
            if (AppUtilities.CheckIfDumbSensor(channel.ConfiguredSensorId, true))
            {
                SectionHeader = AppResources.TextNotConfigured;
            }
            else
            {
                SectionHeader = dynamicConfig.SelectedSensorName;
            }

            Validate();
        }
        else
        {
            Validate();
        }
    }

    /// <summary>
    /// This method will determinte whether the sensor (referred here as dependent sensor) logging can be changed dashing the 
    /// user actions such as enabling specific sensor or changing sensors.
    /// </summary>
    private void CheckIfLoggingCanBeDisabled()
    {
        // Does nothing without a DependsOn entry.
        if (_dependsOn != null)
        {
            var device = GalraLio.Session.ConnectedDevice.Device;

            // On loggers matched by IsUSeriesLogger, this sensor is forced on while any listed
            // channel is logging. For example, with two listed channels and one of them logging,
            // LoggingAlwaysEnabled becomes true and logging is switched on. With none logging it
            // becomes false, and logging is left as it is.
            if (UtilityMethods.IsUSeriesLogger(device.Properties.ModelNumber.Value))
            {
                //Determines whether all the sensors in the collecton are disabled or not.
                var noOtherSensorsLoggingEnabled = Array.TrueForAll(_dependsOn, x => !device.Properties.ChannelBy(x).Value.IsLoggingEnabled);

                LoggingAlwaysEnabled = !noOtherSensorsLoggingEnabled;

                if (LoggingAlwaysEnabled && !IsLoggingEnabled)
                {
                    IsLoggingEnabled = true; // Note: The other sensors require dependent sensor to be enabled always, hence enable this sensor.
                }
            }
            else
            {
                //MX/3K logger
                if (IsLoggingEnabled)
                {
                    // An enabled sensor is switched off as soon as any listed channel is not
                    // logging; a disabled one is never switched on here.
                    IsLoggingEnabled = !_dependsOn.Any(x => !device.Properties.ChannelBy(x).Value.IsLoggingEnabled);
                }
            }
        }
    }
}
