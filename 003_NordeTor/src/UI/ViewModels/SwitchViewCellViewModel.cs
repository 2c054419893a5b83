using NordeTor.BL.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Configuration;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;


#if ANDROID
using PermissionStatus = Microsoft.Maui.ApplicationModel.PermissionStatus;
using Permissions = Microsoft.Maui.ApplicationModel.Permissions;
#endif
#if IOS
using PermissionStatus = Microsoft.Maui.ApplicationModel.PermissionStatus;
using Permissions = Microsoft.Maui.ApplicationModel.Permissions;
#endif
#if MACCATALYST
using PermissionStatus = Microsoft.Maui.ApplicationModel.PermissionStatus;
using Permissions = Microsoft.Maui.ApplicationModel.Permissions;
#endif

namespace NordeTor.UI.ViewModels;

public class SwitchViewCellViewModel : ConfigViewCellViewModel
{
    private readonly bool _isInverted;
    private readonly string _propertyName;
    private readonly IPlatformService _platformService;

    private readonly IPermissionManager permissionManager =
        Bootstrapper.Container.GetInstance<IPermissionManager>();

    #region Properties

    public ICommand InfoCommand { get; set; }
    public ICommand OpenLocationSettingsCommand { get; set; }

    private bool _isOn;

    public bool IsOn
    {
        get => _isOn;
        set
        {
            SetProperty(ref _isOn, value);
            ConfigurationValue = _isOn ? AppResources.LabelOn : AppResources.LabelOff;
        }
    }

    private bool _isInfoVisible;

    public bool IsInfoVisible
    {
        get => _isInfoVisible;
        set => SetProperty(ref _isInfoVisible, value);
    }

    private bool _isSettingsInfo;

    public bool IsSettingsInfo
    {
        get => _isSettingsInfo;
        set => SetProperty(ref _isSettingsInfo, value);
    }

    private bool _isDeviceLocationSettingInfo;

    public bool IsDeviceLocationSettingInfo
    {
        get => _isDeviceLocationSettingInfo;
        set => SetProperty(ref _isDeviceLocationSettingInfo, value);
    }

    public bool IsSwitchEnabled => IsPropertyEditable && !IsViewMode;

    #endregion


    public SwitchViewCellViewModel(Dictionary<string, object?> config,
        List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        IsOn = false;
        InfoCommand = new AsyncCommand(InfoButtonTapped);
        OpenLocationSettingsCommand = new AsyncCommand(OpenLocationSettingsTapped);
        Config.TryGetValue("IsInverted", out var isInvertedConfig);
        _isInverted = isInvertedConfig != null && isInvertedConfig.BoolValue();
        if (deviceProperties.Count == 0)
        {
            Config.TryGetValue("PropertyName", out object? propertyConfigValue);
            _propertyName = ((List<object?>)propertyConfigValue!)?
                .FirstOrDefault()?.ToString();
        }
        else
            _propertyName = deviceProperties[0].PropertyName;

        SetDefaultValues();
        _platformService = Bootstrapper.Container.GetInstance<IPlatformService>();
    }

    private void LocationStateChanged(LocationStateChangedMessage obj)
    {
        if (DeviceProperties[0]?.PropertyName == "SendLocation")
        {
            CommandUtility.SafeFireAndForget(ToggleSettingsError(), null, true);
        }
    }

    internal async void Toggled(bool toggled)
    {
        IsOn = toggled;
        IsSettingsInfo = false;
        if (DeviceProperties != null && DeviceProperties.Any())
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            //toggled for SoilType set to isEnabled property (PFC)


            ((IDeviceProperty<bool>)device[DeviceProperties[0].PropertyName]).Value =
                _isInverted ? !IsOn : IsOn;
            if (DeviceProperties[0].PropertyName == "SendLocation" && IsOn)
            {
                await ToggleSettingsError();
            }
            else if (DeviceProperties[0].PropertyName == "AudibleAlarms")
            {
                device.Properties.SetValue("AudibleAlarms", IsOn);
            }

            if (DeviceProperties[0].PropertyName == "PercentFieldCapacityEnabled")
            {
                if (device.Properties.SoilType.Value == SoilType.STSMTotalWater)
                {
                    IsOn = false;
                    IsEnabled = false;
                    device.Properties.IsPercentFieldCapacityEnabled.Value = false;
                }

                ((LorraVex.Sensors.Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.PercentFieldCapacity).Value).IsLoggingEnabled =
                  device.Properties.IsPercentFieldCapacityEnabled.Value;
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("PercentFieldCapacityEnabled"));
            }
        }
        UpdateProfileValueSave();
    }

    public override void Takedown()
    {
        base.Takedown();

        GalraLio.AppMessenger.Unsubscribe<OnResumeMessage>(CheckLocationStatus);
        GalraLio.AppMessenger.Unsubscribe<LocationStateChangedMessage>(LocationStateChanged);
    }

    public override async void SetDefaultValues()
    {
        base.SetDefaultValues();
        if (_propertyName == "PowerSaveBLEMode")
        {
            CheckBluetoothPowerSaveModeConfigurations();
        }
        else if (_propertyName == "AudibleAlarms")
        {
            IsEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value ==
                LoggingMode.Fixed;
        }
        else if (_propertyName == "UpdateSavedConfig")
        {
	        Task.Run(async () =>
	        {
		        var savedIsOn =
			        await Bootstrapper.Container.GetInstance<IAppSqliteService>()
				        .GetIsUpdateProfileTrue(GalraLio.Session.ConnectedDevice.Device.Properties
					        .ModelNumber.Value);
		        NorsaFen.IsUpdateProfileTrue = IsOn = savedIsOn;
		        IsInfoVisible = true;
	        });
        }
        else if (DeviceProperties.Any(p => p.PropertyName == "SendLocation"))
        {
            GalraLio.AppMessenger.Subscribe<OnResumeMessage>(CheckLocationStatus);
            GalraLio.AppMessenger.Subscribe<LocationStateChangedMessage>(LocationStateChanged);

            MainThread.BeginInvokeOnMainThread(async () =>
            {
                var loggerData = await Bootstrapper.Container.GetInstance<IAppSqliteService>().GetProfileData(
                    GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value);
                if (loggerData?.CaptureLocationData != false)
                {
                    await ToggleSettingsError();
                }

                if (IsViewMode)
                {
                    IDevice device = GalraLio.Session.ConnectedDevice.Device;
                    IsOn = device.Properties.LoggerLocationLatitude?.Value != 0.0;
                }
            });
        }

        var viewValues = GalraLio.Session.ConnectedDevice.Device[_propertyName];
        if (viewValues != null)
        {
            var value = Convert.ToBoolean(viewValues.ToString());

            IsOn = _isInverted ? !value : value;
        }
    }

    private async Task ToggleSettingsError()
    {
        if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
        {
            await PrepareLocationStatus();
        }
        else
        {
            MainThread.BeginInvokeOnMainThread(async () => { await PrepareLocationStatus(); });
        }
    }

    private async Task PrepareLocationStatus()
    {
        bool isDeviceLocationOn = true;
        bool isLocationPermissionEnabled = false;

        // Check if both device location is on & location permission are enabled or not.
        if (DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.WinUI)
        {
            isDeviceLocationOn = await _platformService!.IsLocationServiceEnabled();
        }
        else if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            isDeviceLocationOn = _platformService!.IsDeviceLocationServiceEnabled();
            if (!isDeviceLocationOn)
            {
                IsDeviceLocationSettingInfo = true;
                IsSettingsInfo = false;
                return;
            }
        }

        var permissionStatus = DeviceInfo.Platform == DevicePlatform.MacCatalyst
            ? await Permissions.RequestAsync<Permissions.LocationWhenInUse>()
            : await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
        isLocationPermissionEnabled = permissionStatus == PermissionStatus.Granted;
        // The user will be prompted to update settings if location setting is off or location permissions denied.
        if (DeviceInfo.Platform == DevicePlatform.MacCatalyst)
        {
            IsSettingsInfo = !(isLocationPermissionEnabled && isDeviceLocationOn);
        }
        else
        {
            IsSettingsInfo = ((!isLocationPermissionEnabled || !isDeviceLocationOn) && !IsViewMode);
        }

        IsDeviceLocationSettingInfo = false;
    }

    #region Overrides

    public override void SaveProperty()
    {
        // Do nothing.
    }

    public override bool Validate()
    {
        return true;
    }

    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage? message = null)
    {
        if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-" +
            $"{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
        {
            return;
        }

        if (message != null && !NeedsUpdate(message.KeyChanged)) return;
        try
        {
            if (_propertyName == "PowerSaveBLEMode")
            {
                CheckBluetoothPowerSaveModeConfigurations();
            }
            else if (_propertyName == "AudibleAlarms")
            {
                IsEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.LoggingMode.Value ==
                    LoggingMode.Fixed;
            }

            var viewValues = GalraLio.Session.ConnectedDevice.Device[_propertyName];
            if (viewValues != null)
            {
                var value = Convert.ToBoolean(viewValues.ToString());

                IsOn = _isInverted ? !value : value;
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this, e.Message);
        }
    }

    private async Task InfoButtonTapped()
    {
        await DialogService.ShowMessage(
            AppResources.SavedConfigHeader,
            AppResources.SavedConfigTooltipDetails.Replace("\\n", Environment.NewLine),
            "",
            AppResources.ButtonOK);
    }

    private async Task OpenLocationSettingsTapped()
    {
        _platformService.OpenLocationSettings();
    }

    private bool NeedsUpdate(string keyChanged)
    {
        if (string.IsNullOrEmpty(keyChanged)) return true;
        if (keyChanged == "IsGatewayLogger" && _propertyName == "PowerSaveBLEMode")
        {
            return true;
        }
        if (keyChanged == ".Sensor.Enabled" &&
            _propertyName == "PercentFieldCapacityEnabled")
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            var isDependantLoggerDisabled = IsDependantLoggerDisabled();
            IsEnabled = !isDependantLoggerDisabled;


            if (isDependantLoggerDisabled || device.Properties.SoilType.Value == SoilType.STSMTotalWater)
            {
                IsOn = false;
                NotifyUIForUpdate();
            }
            device.Properties.SetValue("PercentFieldCapacityEnabled", IsOn);

            ((LorraVex.Sensors.Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.PercentFieldCapacity).Value).IsLoggingEnabled =
                  device.Properties.IsPercentFieldCapacityEnabled.Value;
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("PercentFieldCapacityEnabled"));

            return false;
        }

        if (keyChanged == "SoilType" &&
            _propertyName == "PercentFieldCapacityEnabled")
        {
            var device = GalraLio.Session.ConnectedDevice.Device;
            var soilType = device.Properties.SoilType.Value;
            if (soilType == SoilType.STSMTotalWater)
            {
                device.Properties.IsPercentFieldCapacityEnabled.Value = false;
            }
            else if (IsViewMode)
            {
                device.Properties.IsPercentFieldCapacityEnabled.Revert();
                IsOn = device.Properties.IsPercentFieldCapacityEnabled.Value;
            }
            else
            {
                device.Properties.IsPercentFieldCapacityEnabled.Value = IsOn;
            }
            ((LorraVex.Sensors.Channel)device.Properties.Channels.First(x => x.Value.SensorSpec.SensorType == SensorType.PercentFieldCapacity).Value).IsLoggingEnabled =
                  device.Properties.IsPercentFieldCapacityEnabled.Value;
            IsEnabled = soilType != SoilType.STSMTotalWater && !IsDependantLoggerDisabled();
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("PercentFieldCapacityEnabled"));

            return false;
        }

        if (keyChanged == "LoggingMode" &&
            _propertyName == "AudibleAlarms")
        {
            var device = GalraLio.Session.ConnectedDevice.Device;

            if (device.Properties.LoggingMode.Value == LoggingMode.Fixed)
            {
                IsEnabled = true;
            }
            else
            {
                IsEnabled = false;
                IsOn = false;
                device.Properties.SetValue("AudibleAlarms", false, false, false);
            }

            return false;
        }

        return false;
    }

    private void CheckBluetoothPowerSaveModeConfigurations()
    {
        bool isGateway = (GalraLio.Session.ConnectedDevice.Device["IsGatewayLogger"] as IDeviceProperty<bool>)?.Value
                         ?? false;
        IsEnabled = !isGateway;
        if (isGateway)
        {
            IsOn = true;
            ((IDeviceProperty<bool>)GalraLio.Session.ConnectedDevice.Device["PowerSaveBLEMode"]).Value = false;
        }
    }

    #endregion

    #region Events

    [SuppressMessage("Usage", "VSTHRD100:Avoid async void methods", Justification = "Event Handler")]
    protected override async void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
    {
        base.ViewModeChanged(obj);

        if (!obj.IsViewMode && _propertyName == "PercentFieldCapacityEnabled")
        {
            var soilType = GalraLio.Session.ConnectedDevice.Device.Properties.SoilType.Value;
            if (soilType == SoilType.STSMTotalWater)
            {
                IsOn = false;
            }

            IsEnabled = soilType != SoilType.STSMTotalWater && !IsDependantLoggerDisabled();
        }

        if (!obj.IsViewMode && _propertyName == "SendLocation")
        {
            await ToggleSettingsError();
        }
    }

    private void UpdateProfileValueSave()
    {
        if (_propertyName == "UpdateSavedConfig")
		{
			NorsaFen.IsUpdateProfileTrue = IsOn;
		}
    }

    private bool IsDependantLoggerDisabled()
    {
        var channels = GalraLio.Session.ConnectedDevice.Device.Properties.Channels;
        var filteredProperty = channels.First(x => x.Value.SensorSpec.SensorType == SensorType.PercentFieldCapacity);
        var dependantOns = filteredProperty?.Value.DependentOn.ToList();
        return channels.Where(z => dependantOns.Contains((int)z.Value.Ordinal)).Any(x => !x.Value.IsLoggingEnabled);
    }

    private void CheckLocationStatus(OnResumeMessage obj)
    {
        if (DeviceProperties[0]?.PropertyName == "SendLocation")
        {
            CommandUtility.SafeFireAndForget(ToggleSettingsError(), null, true);
        }
    }

    #endregion
}
