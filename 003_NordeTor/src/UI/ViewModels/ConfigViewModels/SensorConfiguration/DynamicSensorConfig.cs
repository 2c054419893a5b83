/*
 * Shows and edits the sensor setup of one device channel, found by its ordinal. The user can pick
 * a sensor from grouped lists, pick one of its ranges, or enter custom scaling values for sensors
 * whose spec allows it, and the result is written back into the connected device's channel.
 * Channel and port state are read through AppUtilities.GetChannelAndSensorPortByOrdinal, and specs
 * come from NorsaFen.Current.GetSensorSpecBySID. SelectedSID, SelectedSensorSpec,
 * SelectedRangeIndex and the four scaling values are shared by every step, and setting
 * SelectedSensorSpec rebuilds SensorRanges. The usual order is: construct, UpdateValues to load
 * the channel, make selections or edits, Validate, SaveTapped, and Takedown to drop the messenger
 * subscriptions.
 */
using CommunityToolkit.Maui.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Enums;
using NordeTor.UI.Models;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.Devices.Configuration;
using LorraVex.Sensors;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    using Command = NordeTor.UI.Utilities.Command;

    /// <summary>
    /// Holds its parent cell view model only through a weak reference, and reports changes through
    /// two events: SensorConfigurationChanged for configuration changes and HandleUpdateUI for
    /// layout refreshes.
    /// </summary>
    public class DynamicSensorConfig : ObservableObject, ISensorConfiguration
    {
        /// <summary>
        /// Raised with null arguments after UpdateState, UpdateUILayout and ValidateScaling, so the
        /// view can re-read the bound state.
        /// </summary>
        public event EventHandler HandleUpdateUI;
        private readonly string _sensorChannel;
        /// <summary>
        /// The range spec most recently picked or loaded. SetupSensorProperties, OnSensorSelected,
        /// OnSensorRangeSelected and GetDynamicSensorConfiguration each reassign it.
        /// </summary>
        private ISensorRangeSpec _sensorRangeSpec = null;
        private bool _isEnabled = true;
        /// <summary>
        /// A weak reference keeps this object from holding the parent alive. Once the parent is
        /// collected, Parent returns null.
        /// </summary>
        private WeakReference<SensorConfigViewCellViewModel> _parent;
        private bool _isViewMode;
        private int _ordinal;
        private string _configMessage;
        private bool _isBurstMode;
        private ConnectedStatusType _connectedStatusType;
        private string _seriesName = "";
        private string _rawUnits = "";
        private string _selectedSensorName;
        private string _selectedSensorRangeDesc;
        private bool _enableSensorSelection;
        private string _warning;
        private bool _isWarning;
        private bool _isADAPCableConnected;
        private bool _areVariousRangesAvailable;
        private List<IOptionItem> _sensorRanges;
        private string _customUnit = "";
        /// <summary>
        /// Stays at -1 until the constructor copies the parent's value.
        /// </summary>
        private int _selectedSID = -1;
        private int _connectedSID = -1;
        private ISensorSpec _selectedSensorSpec;
        private bool _isUsingCustomScaling = false;
        private int _selectedRangeIndex;
        /// <summary>
        /// The scaled pair is written to the channel's UserScaledLow/High, and the real pair below
        /// is written to UserRealLow/High.
        /// </summary>
        private double _scaledMin = default;
        private double _scaledMax = default;
        private double _userRealMin = default;
        private double _userRealMax = default;
        /// <summary>
        /// A static counter shared by every instance. ValidateScaling shows the duplicate series
        /// name dialog only while it is 0 and then increments it, so the dialog appears once across
        /// all channels. Nothing in this class resets it.
        /// </summary>
        public static int SeriesNameWarning = 0;
        /// <summary>
        /// Set by OnSensorSelected and OnSensorRangeSelected. When true, the channel's burst alarms
        /// were reset and the user was told.
        /// </summary>
        public bool ResetBurstLogging = false;

        public bool IsViewMode { get => _isViewMode; set => SetProperty(ref _isViewMode, value); }
        public int Ordinal { get => _ordinal; set => SetProperty(ref _ordinal, value); }
        public string ConfigMessage { get => _configMessage; set => SetProperty(ref _configMessage, value); }
        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }
        public bool IsBurstMode { get => _isBurstMode; set => SetProperty(ref _isBurstMode, value); }
        public ConnectedStatusType ConnectedStatus { get => _connectedStatusType; set => SetProperty(ref _connectedStatusType, value); }
        public string SeriesName { get => _seriesName; set => SetProperty(ref _seriesName, value); }
        public string RawUnits { get => _rawUnits; set => SetProperty(ref _rawUnits, value); }
        /// <summary>
        /// Falls back to the "please select sensor" text, so the binding never shows an empty name.
        /// Assigning null or "" brings the prompt back.
        /// </summary>
        public string SelectedSensorName { get => !string.IsNullOrEmpty(_selectedSensorName) ? _selectedSensorName : AppResources.LabelPleaseSelectSensor; set => SetProperty(ref _selectedSensorName, value); }
        public string SelectedSensorRangeDesc { get => _selectedSensorRangeDesc; private set => SetProperty(ref _selectedSensorRangeDesc, value); }
        public bool EnableSensorSelection { get => _enableSensorSelection; set => SetProperty(ref _enableSensorSelection, value); }
        public string Warning { get => _warning; private set => SetProperty(ref _warning, value); }
        public bool IsWarning { get => _isWarning; set => SetProperty(ref _isWarning, value); }
        public bool IsAdapCableConnected { get => _isADAPCableConnected; set => SetProperty(ref _isADAPCableConnected, value); }
        public bool AreVariousRangesAvailable { get => _areVariousRangesAvailable; set => SetProperty(ref _areVariousRangesAvailable, value); }
        public ObservableCollection<SensorInfoGroup> SensorInfoGroups { get; set; }
        /// <summary>
        /// Setting the spec also rebuilds SensorRanges. The check mark follows whatever
        /// SelectedRangeIndex holds at that moment, so set the index first when both change.
        /// </summary>
        public ISensorSpec SelectedSensorSpec { get => _selectedSensorSpec; private set { SetProperty(ref _selectedSensorSpec, value); GenerateSesorRanges(_selectedSensorSpec); } }
        public List<IOptionItem> SensorRanges { get => _sensorRanges; set => SetProperty(ref _sensorRanges, value); }
        public string CustomUnit { get => _customUnit; set => SetProperty(ref _customUnit, value); }
        public int SelectedSID { get => _selectedSID; set => SetProperty(ref _selectedSID, value); }
        public int ConnectedSID { get => _connectedSID; set => SetProperty(ref _connectedSID, value); }
        public ICommand ShowSensorsCommand { get; private set; }
        public ICommand SensorSelectedCommand { get; private set; }
        public ICommand SensorRangeSelectedCommand { get; private set; }
        public ICommand ShowSensorRangesCommand { get; private set; }
        public bool IsUsingCustomScaling { get => _isUsingCustomScaling; set => SetProperty(ref _isUsingCustomScaling, value); }
        public int SelectedRangeIndex { get => _selectedRangeIndex; set => SetProperty(ref _selectedRangeIndex, value); }
        public double ScaledMin { get => _scaledMin; set => SetProperty(ref _scaledMin, value); }
        public double ScaledMax { get => _scaledMax; set => SetProperty(ref _scaledMax, value); }
        public double UserRealMin { get => _userRealMin; set => SetProperty(ref _userRealMin, value); }
        public double UserRealMax { get => _userRealMax; set => SetProperty(ref _userRealMax, value); }
        /// <summary>
        /// Can return null once the parent has been collected. The constructor,
        /// SetupSensorProperties, UpdateUILayout and SaveTapped read it without a null check.
        /// </summary>
        public SensorConfigViewCellViewModel Parent { get { _parent.TryGetTarget(out SensorConfigViewCellViewModel parentVM); return parentVM; } }
        public event EventHandler<ISensorConfiguration> SensorConfigurationChanged;
        /// <summary>
        /// Resolved from the container on every read, not cached.
        /// </summary>
        public BL.Interfaces.IDeviceService DeviceService => Bootstrapper.Container.GetInstance<BL.Interfaces.IDeviceService>();
        /// <summary>
        /// The config must hold "Ordinal", which must convert to int, and "PropertyName", which
        /// must be a List&lt;object&gt;. The first element of that list becomes the channel name. A
        /// missing key or an empty list makes construction throw.
        /// </summary>
        public DynamicSensorConfig(SensorConfigViewCellViewModel parentVM, Dictionary<string, object> config)
        {
            _ordinal = Convert.ToInt32(config["Ordinal"]);
            _parent = new WeakReference<SensorConfigViewCellViewModel>(parentVM);
            _sensorChannel = ((config["PropertyName"] as List<object>)).First().ToString();

            ShowSensorsCommand = new AsyncCommand(ShowSensors);
            SensorSelectedCommand = new Command(OnSensorSelected);
            SensorRangeSelectedCommand = new Command(OnSensorRangeSelected);
            ShowSensorRangesCommand = new AsyncCommand(ShowSensorRanges);

            // Parent must still be alive here. Setting SelectedSensorSpec afterwards builds
            // SensorRanges with SelectedRangeIndex still at its default of 0.
            SelectedSID = Parent.SelectedSID;
            ConnectedSID = Parent.ConnectedSID;
            SelectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID(SelectedSID, true);

            // Sets the starting texts. UpdateState and ValidateScaling replace them later.
            Warning = AppResources.WarningCustomScalingNotUsed;
            ConfigMessage = AppResources.LabelSensorDisabledDynamicConfigInactive;

            // These handlers stay subscribed until Takedown is called.
            GalraLio.AppMessenger.Subscribe<ConfigurationViewModeChangedMessage>(ViewModeChanged);
            GalraLio.AppMessenger.Subscribe<DeviceConfigurationValuesUpdatedMessage>(DeviceConfigChanged);
        }

        /// <summary>
        /// Both popups receive this instance as their navigation parameter.
        /// </summary>
        private async Task ShowSensors()
        {
            var popup = Bootstrapper.Container.GetInstance<INavigationService>();
            await popup.NavigateToAsync("DynamicSensorsPopup", DisplayType.Popup, this);
        }

        private async Task ShowSensorRanges()
        {
            var popup = Bootstrapper.Container.GetInstance<INavigationService>();
            await popup.NavigateToAsync("SensorRangesPopup", DisplayType.Popup, this);
        }

        /// <summary>
        /// CancelTapped and SetDefaultValues are empty implementations of the interface members.
        /// </summary>
        public void CancelTapped() { }

        public void SetDefaultValues() { }

        /// <summary>
        /// The casts pick the delegate type that matches each Subscribe call, so the same handlers
        /// are removed.
        /// </summary>
        public void Takedown() { GalraLio.AppMessenger.Unsubscribe((Action<ConfigurationViewModeChangedMessage>)ViewModeChanged); GalraLio.AppMessenger.Unsubscribe((Action<DeviceConfigurationValuesUpdatedMessage>)DeviceConfigChanged); }

        private void DeviceConfigChanged(DeviceConfigurationValuesUpdatedMessage message)
        {
            // Reacts only to the "LoggingMode" key. The ".Sensor.Selected" message that SaveTapped
            // publishes is ignored here.
            if (message == null || message.KeyChanged != "LoggingMode") return;
            IsBurstMode = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Burst;
        }

        private void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
        {
            IsViewMode = obj.IsViewMode;
        }

        /// <summary>
        /// Maps ConnectedSID to a status. NN or SensorError gives SensorError, NotConnected gives
        /// Disconnected, and any other ID gives Connected.
        /// </summary>
        private void UpdateConnectedStatus()
        {
            if (this.ConnectedSID == (int)DumbSensorIds.NN || ConnectedSID == (int)DumbSensorIds.SensorError)
            {
                ConnectedStatus = ConnectedStatusType.SensorError;
                return;
            }

            if (ConnectedSID == (int)DumbSensorIds.NotConnected)
            {
                ConnectedStatus = ConnectedStatusType.Disconnected;
                return;
            }

            ConnectedStatus = ConnectedStatusType.Connected;
        }

        /// <summary>
        /// Re-runs the scaling validation after an edit of the scaled values, then raises
        /// SensorConfigurationChanged. That event is invoked without a null check, so a handler
        /// must be attached first.
        /// </summary>
        internal void ScaledValueUpdated()
        {
            CheckIfCustomScaling();
            this.SensorConfigurationChanged.Invoke(this, this);
        }

        /// <summary>
        /// Used to enable or disable the channel from outside. It stores the message shown while
        /// the channel is disabled and asks the view to refresh.
        /// </summary>
        public void UpdateState(bool isEnabled, string message)
        {
            IsEnabled = isEnabled;
            ConfigMessage = message;
            HandleUpdateUI?.Invoke(this, null);
        }

        /// <summary>
        /// Each ASCII character takes one UTF-8 byte, so the counts differ only when a wider
        /// character is present. For example, "°C" is 3 bytes but 2 characters, so it returns true.
        /// </summary>
        private bool HasNonASCIICharacter(string value)
        {
            return System.Text.Encoding.UTF8.GetByteCount(value) != value.Length;
        }

        /// <summary>
        /// Clears every check mark, then marks one. The index must lie within SensorRanges.
        /// </summary>
        public void SetSelectedRangeOption(int selectedRangeIndex)
        {
            SensorRanges.ForEach(range => range.IsCheckVisible = false);
            SensorRanges[selectedRangeIndex].IsCheckVisible = true;
        }

        /// <summary>
        /// Takes the range index stored on the channel and marks that entry as checked.
        /// channel.ScalingRange must be a valid index into SensorRanges.
        /// </summary>
        private void InitalizeSensorRanges(IChannel channel)
        {
            SelectedRangeIndex = channel.ScalingRange;

            SensorRanges.ForEach(range => range.IsCheckVisible = false);
            SensorRanges[channel.ScalingRange].IsCheckVisible = true;
        }

        /// <summary>
        /// Loads the display values in two stages. First the range stage sets the selected range
        /// description, if the spec has ranges. Then, if the sensor allows custom scaling and the
        /// channel uses it, the scaled and real values, the custom unit and the raw units are
        /// filled in. Any exception is logged and swallowed, so UpdateValues still goes on to
        /// UpdateUILayout.
        /// </summary>
        private void SetupSensorProperties(IChannel channel, ISensorPort sensorPort)
        {
            try
            {
                string units = "";
                double userRangeMin;
                double userRangeMax;

                if (SelectedSensorSpec.SensorRanges != null && SelectedSensorSpec.SensorRanges.Any())
                {
                    InitalizeSensorRanges(channel);
                    _sensorRangeSpec = SelectedSensorSpec.SensorRanges[channel.ScalingRange];

                    userRangeMin = _sensorRangeSpec.AlarmLow;
                    userRangeMax = _sensorRangeSpec.AlarmHigh;
                    units = Preferences.Units == UnitSystem.US ? SelectedSensorSpec.Unit.USUnit : SelectedSensorSpec.Unit.SIUnit;
                    SelectedSensorRangeDesc = FetchDescFromRange(SelectedSensorSpec, _sensorRangeSpec, channel.ScalingRange);
                }

                if (SelectedSensorSpec.AllowsCustomScaling && channel.IsCustomScaling)
                {
                    // Missing real values fall back to the alarm limits of the first range. For
                    // example, if UserRealLow is null and range 0 has AlarmLow 4, then realLow is
                    // 4.
                    var realLow = channel.UserRealLow ?? SelectedSensorSpec.SensorRanges[0].AlarmLow;
                    var realHigh = channel.UserRealHigh ?? SelectedSensorSpec.SensorRanges[0].AlarmHigh;

                    // Missing scaled values fall back to the real values, which gives a one-to-one
                    // mapping when nothing has been entered.
                    userRangeMin = channel.UserScaledLow ?? realLow;
                    userRangeMax = channel.UserScaledHigh ?? realHigh;
                    units = channel.CustomUnit ?? "";

                    // The parent converts the stored scaled limits for display, using both the
                    // spec and the channel.
                    ScaledMin = Parent.ConvertUnits(SelectedSensorSpec, channel, userRangeMin);
                    ScaledMax = Parent.ConvertUnits(SelectedSensorSpec, channel, userRangeMax);
                    CustomUnit = units;
                    UserRealMin = realLow;
                    UserRealMax = realHigh;
                    RawUnits = Preferences.Units == UnitSystem.US ? SelectedSensorSpec.Unit.USUnit : SelectedSensorSpec.Unit.SIUnit;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, ex.StackTrace, nameof(SetupSensorProperties));
            }
        }

        /// <summary>
        /// Reloads everything from the device's channel. SelectedSID must be set before the spec
        /// lookup that uses it, and the status must be updated before SetupSensorProperties and the
        /// final layout refresh.
        /// </summary>
        public void UpdateValues()
        {
            IsBurstMode = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Burst;
            var (channel, sensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            IsEnabled = channel.ChannelEnabled;
            SelectedSID = channel.ConfiguredSensorId;
            SeriesName = channel.SeriesName ?? "";
            SelectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID(SelectedSID, true);
            SelectedSensorName = SelectedSensorSpec?.SensorName;
            UpdateConnectedStatus();
            SetupSensorProperties(channel, sensorPort);
            UpdateUILayout();
        }

        /// <summary>
        /// Uses two specs. The spec of the sensor on the port decides whether sensor selection is
        /// enabled, while SelectedSensorSpec decides IsAdapCableConnected and whether the range
        /// picker appears. For example, a spec with one range gives a count of 1, so
        /// AreVariousRangesAvailable is false.
        /// </summary>
        private void UpdateUILayout()
        {
            var (channel, sensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            IsUsingCustomScaling = channel.IsCustomScaling;

            var sensorSpec = NorsaFen.Current.GetSensorSpecBySID(sensorPort.ConnectedSensor.SensorID, false);
            IsAdapCableConnected = SelectedSensorSpec.AllowsCustomScaling;
            var count = SelectedSensorSpec.SensorRanges?.Count() ?? 0;
            AreVariousRangesAvailable = count > 1;
            EnableSensorSelection = AppUtilities.CheckIfDumbSensor(ConnectedSID) || sensorSpec.AllowsCustomScaling;
            // Builds the picker groups from the parent's ConnectedSID, not this instance's own
            // field.
            SensorInfoGroups = GetSensorInfoGroup(Parent.ConnectedSID);
            RawUnits = Preferences.Units == UnitSystem.US ? channel.Unit.USUnit : channel.Unit.SIUnit;

            HandleUpdateUI?.Invoke(this, null);
        }

        /// <summary>
        /// Groups the external specs listed for the given SID. Specs that are neither dctype nor
        /// custom-scaling are grouped by SensorType. Every custom-scaling spec goes into one fixed
        /// "Adapter Cables" group, which is added even when empty. Groups are then sorted by name,
        /// and any item whose SID equals SelectedSID is checked.
        /// </summary>
        private ObservableCollection<SensorInfoGroup> GetSensorInfoGroup(int sid)
        {
            const string adapterCables = "Adapter Cables";
            var options = NorsaFen.Current.GetExternalSensorSpecsBySID(sid);
            var sensorTypeGroups = options.Where(s => s.SensorType != SensorType.dctype && !s.AllowsCustomScaling).GroupBy(s => s.SensorType).ToList();
            var sensorInfoGroups = new ObservableCollection<SensorInfoGroup>();

            foreach (var sensorTypeGroup in sensorTypeGroups)
            {
                // All members of a group share one SensorType, so the first member's type value
                // indexes the label table.
                var groupName = SensorLabels.STRING[(int)sensorTypeGroup.First().SensorType];
                var sensorInfoItemOptions = new List<IOptionItem>();

                foreach (var sensorType in sensorTypeGroup)
                {
                    var optionItem = new OptionItem()
                    {
                        Value = sensorType,
                        Option = sensorType.SensorName,
                        IsCheckVisible = sensorType.SID == SelectedSID
                    };

                    sensorInfoItemOptions.Add(optionItem);
                }

                sensorInfoGroups.Add(new SensorInfoGroup(groupName, sensorInfoItemOptions));
            }

            //Special group name adapter cable
            var adapterCableSensors = options.Where(s => s.AllowsCustomScaling).ToList();
            var adapterOptions = new List<IOptionItem>();

            foreach (var sensorType in adapterCableSensors)
            {
                var option = new OptionItem()
                {
                    Option = sensorType.SensorName,
                    Value = sensorType,
                    IsCheckVisible = sensorType.SID == SelectedSID
                };

                adapterOptions.Add(option);
            }

            sensorInfoGroups.Add(new SensorInfoGroup(adapterCables, adapterOptions));
            // Replaces the collection with a sorted copy, so the adapter group takes its
            // alphabetical place.
            sensorInfoGroups = new ObservableCollection<SensorInfoGroup>(sensorInfoGroups.OrderBy(s => s.GroupName));

            return sensorInfoGroups;
        }

        /// <summary>
        /// Applies a sensor chosen in the popup. If burst alarms are active, the current setup is
        /// saved first. ResetBurstLogging is computed before SelectedSID changes, because it
        /// compares the port's configured sensor with the new SID. SelectedRangeIndex is zeroed
        /// before the spec is assigned, so the rebuilt range list checks its first entry.
        /// </summary>
        public void OnSensorSelected(object sensorInfo)
        {
            if (sensorInfo == null) return;

            if (IsBurstEnabled()) this.SaveTapped();

            var (channel, port) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            // The argument is expected to be an ISensorSpec.
            var sensorType = sensorInfo as ISensorSpec;
            ResetBurstLogging = UpdateBurstLoggingConfiguration(sensorType.SID);
            SelectedSID = sensorType.SID;
            SelectedSensorName = sensorType.SensorName;
            SelectedRangeIndex = 0;
            SelectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID(SelectedSID, false);
            ScaledMin = 0;
            ScaledMax = 0;
            CustomUnit = "";

            if (SelectedSensorSpec.SensorRanges != null && SelectedSensorSpec.SensorRanges.Any())
            {
                _sensorRangeSpec = SelectedSensorSpec.SensorRanges[SelectedRangeIndex];
                SelectedSensorRangeDesc = FetchDescFromRange(SelectedSensorSpec, _sensorRangeSpec, SelectedRangeIndex);
            }

            // For custom-scaling specs, the real range restarts at the first range's limits. The
            // scaled values and unit are taken from the channel where it holds them, and otherwise
            // the scaled values equal the real ones.
            if (SelectedSensorSpec.AllowsCustomScaling)
            {
                UserRealMin = SelectedSensorSpec.SensorRanges[0].AlarmLow;
                UserRealMax = SelectedSensorSpec.SensorRanges[0].AlarmHigh;
                ScaledMin = channel.UserScaledLow ?? UserRealMin;
                ScaledMax = channel.UserScaledHigh ?? UserRealMax;
                CustomUnit = channel.CustomUnit ?? "";
            }

            // Validates first so the layout reflects the new IsUsingCustomScaling. Then the burst
            // reset and its message follow the layout refresh.
            CheckIfCustomScaling();
            UpdateUILayout();

            if (ResetBurstLogging)
            {
                ResetBurstModeForChannel();
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleSelectedSensorChanged, AppResources.MessageResetBurstLoggingConfig, "", AppResources.ButtonOK);
            }

            this.SensorConfigurationChanged.Invoke(this, this);
        }

        /// <summary>
        /// The argument must be one of the range objects in SelectedSensorSpec.SensorRanges,
        /// because its position is found with Array.IndexOf.
        /// </summary>
        private void OnSensorRangeSelected(object sensorRange)
        {
            if (sensorRange == null) return;

            // A reset is needed only when burst alarms are active and the index actually changes.
            // Picking the current range again leaves it false.
            this.ResetBurstLogging = IsBurstEnabled() && SelectedRangeIndex != Array.IndexOf(SelectedSensorSpec.SensorRanges, sensorRange);
            SelectedRangeIndex = Array.IndexOf(SelectedSensorSpec.SensorRanges, sensorRange);
            _sensorRangeSpec = SelectedSensorSpec.SensorRanges[SelectedRangeIndex];
            SelectedSensorRangeDesc = FetchDescFromRange(SelectedSensorSpec, _sensorRangeSpec, SelectedRangeIndex);
            SetSelectedRangeOption(SelectedRangeIndex);
            UpdateUILayout();

            if (ResetBurstLogging)
            {
                ResetBurstModeForChannel();
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleSelectedSensorChanged, AppResources.MessageResetBurstLoggingConfig, "", AppResources.ButtonOK);
            }

            this.SensorConfigurationChanged.Invoke(this, this);
        }

        /// <summary>
        /// Checks the inputs in a fixed order and stops at the first failure. Failures are: a
        /// missing unit or series name, or scaled min ≥ max; then raw min ≥ max; then raw values
        /// outside range 0. For example, with range 0 spanning 0 to 10, a UserRealMin of -1 gives
        /// the out-of-limit warning. A shared series name only shows a dialog once and leaves both
        /// flags unchanged. Otherwise custom scaling is turned on and the warning cleared. The spec
        /// must have at least one range.
        /// </summary>
        private void ValidateScaling()
        {
            var sensorRange = SelectedSensorSpec.SensorRanges[0];
            // Counts every device channel whose stored series name equals this SeriesName. A count
            // above one means at least two channels share it.
            var channelsUsingSameName = GalraLio.Session.ConnectedDevice.Device.Properties.Channels.Where(c => c.Value.SeriesName == SeriesName);
            if (SelectedSensorSpec.AllowsCustomScaling && (string.IsNullOrWhiteSpace(CustomUnit) || string.IsNullOrWhiteSpace(SeriesName) || ScaledMin >= ScaledMax))
            {
                IsWarning = true;
                IsUsingCustomScaling = false;
                Warning = AppResources.WarningCustomScalingNotUsed;
            }
            else if (SelectedSensorSpec.AllowsCustomScaling && UserRealMin >= UserRealMax)
            {
                IsWarning = true;
                IsUsingCustomScaling = false;
                Warning = string.Format(AppResources.WarningInvalidRawValuesRange, sensorRange.AlarmLow, RawUnits, sensorRange.AlarmHigh, RawUnits);
            }
            else if (SelectedSensorSpec.AllowsCustomScaling && (UserRealMin < sensorRange.AlarmLow || UserRealMax > sensorRange.AlarmHigh))
            {
                IsWarning = true;
                IsUsingCustomScaling = false;
                Warning = string.Format(AppResources.WarningOutOfLimitRawValues, sensorRange.AlarmLow, RawUnits, sensorRange.AlarmHigh, RawUnits);
            }
            else if (channelsUsingSameName.Count() > 1 && SeriesNameWarning == 0)
            {
                BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarning, AppResources.SameSeriesNameWarningMessage, "", AppResources.ButtonOK);
                SeriesNameWarning++;
            }
            else
            {
                IsUsingCustomScaling = true;
                IsWarning = false;
            }

            HandleUpdateUI?.Invoke(this, null);
        }

        /// <summary>
        /// Decides whether custom scaling is in use. With no ranges the flags are left as they are,
        /// and for a spec without custom scaling both are cleared. Otherwise the spec is validated,
        /// and if there is no warning, scaling counts as custom only when something differs from
        /// range 0. For example, with range 0..10, raw 0..10, scaled 0..10 and no unit, the result
        /// is false; scaled 0..100 gives true. This can override the true that ValidateScaling set.
        /// </summary>
        private void CheckIfCustomScaling()
        {
            if (this.SelectedSensorSpec.SensorRanges.Length == 0) return;

            if (SelectedSensorSpec.AllowsCustomScaling == false)
            {
                IsUsingCustomScaling = false;
                IsWarning = false;
                return;
            }

            var sensorRange = SelectedSensorSpec.SensorRanges[0];
            ValidateScaling();

            if (!IsWarning)
            {
                if (UserRealMax == sensorRange.AlarmHigh && ScaledMax == sensorRange.AlarmHigh && UserRealMin == sensorRange.AlarmLow && ScaledMin == sensorRange.AlarmLow && string.IsNullOrEmpty(CustomUnit))
                    IsUsingCustomScaling = false;

                else IsUsingCustomScaling = true;
            }
        }

        /// <summary>
        /// Builds a one-line summary ending in a newline. A custom range wins over the selected
        /// range, and a sensor with a single range, or no spec at all, gives "".
        /// </summary>
        public override string ToString()
        {
            if (SelectedSensorSpec != null)
            {
                if (SelectedSensorSpec.AllowsCustomScaling && this.IsUsingCustomScaling)
                {
                    return $"{AppResources.LabelCustomRange} : {ScaledMin} {CustomUnit} - {ScaledMax} {CustomUnit}\n";
                }

                if (SelectedSensorSpec.SensorRanges != null && SelectedSensorSpec.SensorRanges.Count() > 1)
                {
                    return AppResources.LabelSelectedRange + $" : {SelectedSensorRangeDesc}" + "\n";
                }
            }

            return "";
        }

        /// <summary>
        /// Returns (ok, message) and checks, in order: unit and series name for custom-scaling
        /// specs, a sensor with ranges when logging is on, an ASCII-only unit, and the last
        /// warning. The success tuple still carries a warning text, so callers must read Item1.
        /// </summary>
        public Tuple<bool, string> Validate()
        {
            if (SelectedSensorSpec.AllowsCustomScaling)
            {
                if (string.IsNullOrWhiteSpace(CustomUnit) || string.IsNullOrWhiteSpace(SeriesName))
                    return new Tuple<bool, string>(false, AppResources.WarningCustomScalingNotUsed);
            }

            // The sensor check is skipped when the parent is gone.
            if (this.Parent != null && this.Parent.IsLoggingEnabled && !SelectedSensorSpec.SensorRanges.Any())
                return new Tuple<bool, string>(false, AppResources.LabelPleaseSelectSensor);

            if (HasNonASCIICharacter(CustomUnit))
                return new Tuple<bool, string>(false, AppResources.WarningInvalidScaledUnitsMessage);

            if (IsWarning)
                return new Tuple<bool, string>(false, AppResources.WarningCustomScalingNotUsed);

            return new Tuple<bool, string>(true, AppResources.WarningCustomScalingNotUsed);
        }

        /// <summary>
        /// Runs the same unit, name, ASCII and warning checks as Validate, but without the
        /// sensor-range check, and returns only a bool.
        /// </summary>
        public bool ValidateUI()
        {
            if ((this.SelectedSensorSpec.AllowsCustomScaling && (string.IsNullOrWhiteSpace(CustomUnit) || string.IsNullOrWhiteSpace(SeriesName))) || HasNonASCIICharacter(CustomUnit))
                return false;

            if (IsWarning)
                return false;

            return true;
        }

        /// <summary>
        /// Revalidates first, then returns (low, high, unit). With custom scaling in use, these are
        /// the scaled limits and custom unit. Otherwise they are the selected range's AlarmLow and
        /// AlarmHigh as stored in the spec, with the US or SI unit name picked by
        /// Preferences.Units. Without ranges the result is (0, 0, "").
        /// </summary>
        public Tuple<double, double, string> GetDynamicSensorConfiguration()
        {
            CheckIfCustomScaling();
            var low = 0d;
            var high = 0d;
            var unit = "";

            if (SelectedSensorSpec.AllowsCustomScaling && IsUsingCustomScaling)
            {
                low = ScaledMin;
                high = ScaledMax;
                unit = CustomUnit;
            }
            else if (SelectedSensorSpec.SensorRanges != null && SelectedSensorSpec.SensorRanges.Any())
            {
                var channelAndPort = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
                _sensorRangeSpec = SelectedSensorSpec.SensorRanges[SelectedRangeIndex];
                low = _sensorRangeSpec.AlarmLow;
                high = _sensorRangeSpec.AlarmHigh;
                unit = Preferences.Units == UnitSystem.US ? SelectedSensorSpec.Unit.USUnit : SelectedSensorSpec.Unit.SIUnit;
            }

            return new Tuple<double, double, string>(low, high, unit);
        }

        /// <summary>
        /// Makes one option per range, each described by FetchDescFromRange with the current
        /// SelectedRangeIndex. A null spec or null range array leaves SensorRanges as it was, and
        /// the check mark is placed only when the index is in bounds.
        /// </summary>
        private void GenerateSesorRanges(ISensorSpec sensorSpec)
        {
            if (sensorSpec?.SensorRanges == null) return;
            var items = new List<IOptionItem>();

            foreach (var range in sensorSpec.SensorRanges)
            {
                items.Add(new OptionItem() { IsCheckVisible = false, Option = FetchDescFromRange(sensorSpec, range, SelectedRangeIndex), Value = range });
            }

            SensorRanges = new List<IOptionItem>(items);

            if (SensorRanges.Count > 0 && SelectedRangeIndex < SensorRanges.Count)
                SensorRanges[SelectedRangeIndex].IsCheckVisible = true;
        }

        /// <summary>
        /// Formats a range as "low units - high units". Both limits are converted by AppUtilities
        /// into the preferred unit system and then formatted with the unit's DisplayPattern.
        /// </summary>
        private string FetchDescFromRange(ISensorSpec sensorSpec, ISensorRangeSpec range, int scalingRange)
        {
            var (channel, _) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            var units = Preferences.Units == UnitSystem.US ? sensorSpec.Unit.USUnit : sensorSpec.Unit.SIUnit;
            var lowAlarm = AppUtilities.ConvertSensorValueToPreferenceUnit(channel, sensorSpec, range.AlarmLow, scalingRange);
            var highAlarm = AppUtilities.ConvertSensorValueToPreferenceUnit(channel, sensorSpec, range.AlarmHigh, scalingRange);
            return $"{DeviceSensors.FormatReading(lowAlarm, sensorSpec.Unit.DisplayPattern)} {units} - {DeviceSensors.FormatReading(highAlarm, sensorSpec.Unit.DisplayPattern)} {units}";
        }

        /// <summary>
        /// True only when the device logs in Burst mode and this channel has its high or low alarm
        /// enabled.
        /// </summary>
        private bool IsBurstEnabled()
        {
            var (channel, port) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            return (GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value == LoggingMode.Burst && (channel.HighAlarmEnabled || channel.LowAlarmEnabled));
        }

        /// <summary>
        /// Reports whether changing to newSID requires a burst reset. That is true only when burst
        /// alarms are active and the port's configured sensor is a real sensor, not SensorError,
        /// NotConnected or NN, that differs from newSID. A port with no configured sensor gives
        /// false.
        /// </summary>
        private bool UpdateBurstLoggingConfiguration(int newSID)
        {
            if (IsBurstEnabled())
            {
                var (_, currentSensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
                if (currentSensorPort.ConfiguredSensor == null) return false;
                return (currentSensorPort.ConfiguredSensor.SensorID != (int)DumbSensorIds.SensorError &&
                        currentSensorPort.ConfiguredSensor.SensorID != (int)DumbSensorIds.NotConnected &&
                        currentSensorPort.ConfiguredSensor.SensorID != (int)DumbSensorIds.NN &&
                        currentSensorPort.ConfiguredSensor.SensorID != newSID);
            }

            return false;
        }

        /// <summary>
        /// Handles a newly reported sensor SID. If a real sensor is connected and it differs from
        /// the selection, the channel switches to it, unless the connected spec allows custom
        /// scaling and lists the selected SID among its external specs other than dctype; in that
        /// case the user's choice is kept. The view model always reloads afterwards, and the change
        /// event fires only when custom scaling is in use.
        /// </summary>
        public void UpdateSensor(short sid)
        {

            ConnectedSID = sid;

            UpdateConnectedStatus();
            if (!AppUtilities.CheckIfDumbSensor(ConnectedSID) && SelectedSID != ConnectedSID)
            {
                var connectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID(ConnectedSID, false);

                if (connectedSensorSpec.AllowsCustomScaling && NorsaFen.Current.GetExternalSensorSpecsBySID(ConnectedSID).Any(s => s.SID == SelectedSID &&
                    s.SensorType != SensorType.dctype))
                {
                    return;
                }

                SelectedSID = sid;

                SelectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID((int)sid, false);
                SelectedRangeIndex = 0;
                CheckIfCustomScaling();

                var (channel, sensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
                IChannel oldChannel = channel;
                // Edits go to a clone, which then replaces the stored value for this ChannelId in
                // the device properties.
                Channel newChannel = (Channel)((ICloneable)oldChannel).Clone();

                newChannel.ConfiguredSensorId = (short)SelectedSID;
                newChannel.IsCustomScaling = IsUsingCustomScaling;

                if (SelectedSensorSpec.AllowsCustomScaling)
                {
                    newChannel.UserRealHigh = UserRealMax;
                    newChannel.UserRealLow = UserRealMin;
                    newChannel.UserScaledHigh = ScaledMax;
                    newChannel.UserScaledLow = ScaledMin;
                    // The custom unit is stored only while custom scaling is in use. The series
                    // name is trimmed before it is stored.
                    newChannel.CustomUnit = IsUsingCustomScaling ? CustomUnit : "";
                    newChannel.SeriesName = SeriesName.Trim();

                    // The transfer object carries custom scaling parameters only when scaling is
                    // in use, and null otherwise.
                    newChannel.Xfer = new AnalogSensorXFer(newChannel.ConfiguredSensorId,
                                                            SelectedRangeIndex,
                                                            IsUsingCustomScaling ? new CustomScalingParam()
                                                            {
                                                                Unit = CustomUnit,
                                                                UserCustomRealHigh = UserRealMax,
                                                                UserCustomRealLow = UserRealMin,
                                                                UserScaledRealHigh = ScaledMax,
                                                                UserScaledRealLow = ScaledMin
                                                            } : null);
                }
                else
                {
                    // Sensors without custom scaling get every user value, the unit and the series
                    // name cleared.
                    newChannel.UserRealHigh = null;
                    newChannel.UserRealLow = null;
                    newChannel.UserScaledHigh = null;
                    newChannel.UserScaledLow = null;
                    newChannel.CustomUnit = string.Empty;
                    newChannel.SeriesName = string.Empty;
                    newChannel.Xfer = new AnalogSensorXFer(newChannel.ConfiguredSensorId, SelectedRangeIndex, (CustomScalingParam)null);
                }

                newChannel.SensorSpec = SelectedSensorSpec;
                newChannel.Unit = SelectedSensorSpec.Unit;
                newChannel.ScalingRange = SelectedRangeIndex;
                GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(channel.ChannelId).Value = newChannel;
            }

            // Re-reads the channel just written, so this view model mirrors the device.
            UpdateValues();
            CheckIfCustomScaling();

            if (IsUsingCustomScaling)
                SensorConfigurationChanged.Invoke(this, this);
        }

        /// <summary>
        /// Writes the current selection into a clone of the channel and publishes
        /// ".Sensor.Selected" with the channel's ordinal. ConfiguredSensorId is first taken from
        /// the parent and then overwritten with SelectedSID in both branches. Reassigning
        /// SelectedSensorSpec here also rebuilds SensorRanges.
        /// </summary>
        public void SaveTapped()
        {
            var (channel, sensorPort) = AppUtilities.GetChannelAndSensorPortByOrdinal(_ordinal);
            IChannel oldChannel = channel;
            Channel newChannel = (Channel)((ICloneable)oldChannel).Clone();
            newChannel.ConfiguredSensorId = (short)Parent.SelectedSID;
            SelectedSensorSpec = NorsaFen.Current.GetSensorSpecBySID(SelectedSID, false);

            // Only real sensors keep their scaling and range settings. For the three special IDs
            // the else branch stores a plain channel with ScalingRange 0.
            if (SelectedSID != (int)DumbSensorIds.NN &&
                SelectedSID != (int)DumbSensorIds.NotConnected &&
                SelectedSID != (int)DumbSensorIds.SensorError)
            {
                CheckIfCustomScaling();
                newChannel.ConfiguredSensorId = (short)SelectedSID;
                newChannel.IsCustomScaling = IsUsingCustomScaling;

                if (SelectedSensorSpec.AllowsCustomScaling)
                {
                    newChannel.UserRealHigh = UserRealMax;
                    newChannel.UserRealLow = UserRealMin;
                    newChannel.UserScaledHigh = ScaledMax;
                    newChannel.UserScaledLow = ScaledMin;
                    newChannel.CustomUnit = IsUsingCustomScaling ? CustomUnit : "";
                    newChannel.SeriesName = SeriesName.Trim();
                    newChannel.Xfer = new AnalogSensorXFer(newChannel.ConfiguredSensorId,
                                                            SelectedRangeIndex,
                                                            IsUsingCustomScaling ? new CustomScalingParam()
                                                            {
                                                                Unit = CustomUnit,
                                                                UserCustomRealHigh = UserRealMax,
                                                                UserCustomRealLow = UserRealMin,
                                                                UserScaledRealHigh = ScaledMax,
                                                                UserScaledRealLow = ScaledMin
                                                            } : null);
                }
                else
                {
                    // This branch clears only the scaled values, unit and series name. The real
                    // values stay as cloned.
                    newChannel.UserScaledHigh = null;
                    newChannel.UserScaledLow = null;
                    newChannel.CustomUnit = string.Empty;
                    newChannel.SeriesName = string.Empty;
                    newChannel.Xfer = new AnalogSensorXFer(newChannel.ConfiguredSensorId, SelectedRangeIndex, (CustomScalingParam)null);
                }

                newChannel.SensorSpec = SelectedSensorSpec;
                newChannel.Unit = SelectedSensorSpec.Unit;
                newChannel.ScalingRange = SelectedRangeIndex;
            }
            else
            {
                // For a special ID, custom scaling is switched off and the scaled values, unit and
                // series name are cleared, so no scaling stays attached to the channel.
                newChannel.ConfiguredSensorId = (short)SelectedSID;
                newChannel.SensorSpec = SelectedSensorSpec;
                newChannel.Unit = SelectedSensorSpec.Unit;
                newChannel.IsCustomScaling = false;
                newChannel.UserScaledHigh = null;
                newChannel.UserScaledLow = null;
                newChannel.CustomUnit = string.Empty;
                newChannel.SeriesName = string.Empty;
                newChannel.Xfer = new AnalogSensorXFer(newChannel.ConfiguredSensorId, SelectedRangeIndex, (CustomScalingParam)null);
                newChannel.ScalingRange = 0;
            }

            GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(channel.ChannelId).Value = newChannel;
            // Other subscribers learn that this channel's sensor changed. This class's own handler
            // ignores the key.
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage($".Sensor.Selected", newChannel.Ordinal.ToString()));
        }

        /// <summary>
        /// Clears burst alarms after a sensor or range change. The thresholds become the scaled
        /// limits for custom-scaling specs and the real limits otherwise, and both alarms are
        /// disabled, so IsBurstEnabled then returns false for this channel. The channel is looked
        /// up by Ordinal cast to byte.
        /// </summary>
        private void ResetBurstModeForChannel()
        {
            IChannel oldChannel = GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy((byte)Ordinal).Value;
            Channel newChannel = (Channel)((ICloneable)oldChannel).Clone();

            if (SelectedSensorSpec.AllowsCustomScaling)
            {
                newChannel.HighAlarm = ScaledMax;
                newChannel.LowAlarm = ScaledMin;
            }
            else
            {
                newChannel.HighAlarm = UserRealMax;
                newChannel.LowAlarm = UserRealMin;
            }
            
            newChannel.HighAlarmEnabled = false;
            newChannel.LowAlarmEnabled = false;

            GalraLio.Session.ConnectedDevice.Device.Properties.ChannelBy(oldChannel.ChannelId).Value = newChannel;
        }
    }
}
