/*
 * Drives one text-entry cell of the dynamic device configuration UI, tied to a single named
 * property of the session's connected device. The constructor reads the length and required
 * settings from the config dictionary, resolves the property name and loads the current value. As
 * the user types, TextValueChanged writes the parsed text into the device property and then runs
 * Validate, which applies rules for field capacity and cellular settings and publishes the error
 * state. UpdateValues reloads the value for change messages about this device, and NeedsUpdate
 * also recomputes whether field capacity is editable.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Utilities.DynamicUI;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels;

public class TextEntryConfigViewCellViewModel : ConfigViewCellViewModel
{
    private readonly string _propertyName;
    private string _newTextValue = "";
    private int _maxlength;
    private string _placeHolder;
    private bool _isRequired = true;
    public int MaxLength
    {
        get => _maxlength;
        set => SetProperty(ref _maxlength, value);
    }

    public string Placeholder
    {
        get => _placeHolder;
        set => SetProperty(ref _placeHolder, value);
    }

    public bool IsRequired
    {
        get => _isRequired;
        set => SetProperty(ref _isRequired, value);
    }

    public TextEntryConfigViewCellViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
    {
        if (config.ContainsKey("MaxLength"))
        {
            // int.Parse throws if the configured MaxLength is not an integer; without the key the
            // limit is 100.
            MaxLength = int.Parse(config["MaxLength"].ToString());
        }
        else
        {
            MaxLength = 100;
        }
        if (config.ContainsKey("IsRequired"))
        {
            // Only the text false, in any letter case, turns the requirement off. Any other value,
            // such as 0 or no, leaves it on, as does a missing key.
            IsRequired = config["IsRequired"].ToString().ToUpper() != "FALSE";
        }
        if (deviceProperties.Count == 0)
        {
            // The name is read from the base's Config entry, which must be a List<object>, and the
            // first element's text is used. A missing entry or an empty list leaves the name null.
            Config.TryGetValue("PropertyName", out var propertyNames);
            List<object> propertyName = (List<object>)propertyNames;
            _propertyName = propertyName?.FirstOrDefault()?.ToString();
        }
        else
        {
            _propertyName = deviceProperties[0].PropertyName;
        }

        SetDefaultValues();
    }
    internal void TextValueChanged(string newTextValue)
    {
        // The raw text is kept even when it is not written to the device, because Validate checks
        // it for blankness.
        _newTextValue = newTextValue;

        // Blank input on a required field other than Description is never written to the device.
        // Only field capacity, and only when the device has that property, is flagged with an
        // error here.
        if (string.IsNullOrWhiteSpace(newTextValue) && IsRequired && _propertyName != "Description")
        {
            if (_propertyName == "FieldCapacity" && GalraLio.Session.ConnectedDevice.Device.Properties.FieldCapacity != null)
            {
                IsError = true;
                Error = Resources.AppResources.ConfigNameFieldCapacityPlaceholder;
                NotifyUIForUpdate();
                CompareErrorStateAndPublishMessage();
            }
            return;
        }
        if (DeviceProperties.Any())
        {
            SetPropertyValue(newTextValue);
        }
    }

    public override void SetDefaultValues()
    {
        base.SetDefaultValues();
        ConfigurationValue = GalraLio.Session.ConnectedDevice.Device[_propertyName]?.ToString() ?? "";
    }

    public override void SaveProperty()
    {
    }

    public override bool Validate()
    {
        IsError = false;
        Error = "";

        // Checks run in order and the first match wins; for example, blank field capacity with
        // percent mode on is reported before the range is checked.
        if (string.IsNullOrWhiteSpace(_newTextValue) && _propertyName == "FieldCapacity" && GalraLio.Session.ConnectedDevice.Device.Properties.IsPercentFieldCapacityEnabled.Value)
        {
            IsError = true;
            Error = Resources.AppResources.ConfigNameFieldCapacityPlaceholder;
        }
        else if (_propertyName == "FieldCapacity"
            && GalraLio.Session.ConnectedDevice.Device.Properties.FieldCapacity != null
            && GalraLio.Session.ConnectedDevice.Device.Properties.IsPercentFieldCapacityEnabled.Value)
        {
            // The check uses the device's stored value, which SetPropertyValue has just written
            // before calling Validate. Both bounds are inclusive: 0.35 passes, while 0 or 1.2 sets
            // the error.
            decimal fieldCapacity = (decimal)GalraLio.Session.ConnectedDevice.Device.Properties.FieldCapacity.Value;
            if (fieldCapacity < 0.01m || fieldCapacity > 1.0m)
            {
                IsError = true;
                Error = Resources.AppResources.ConfigNameFieldCapacityPlaceholder;
            }
            else
            {
                IsError = false;
            }
        }
        else if (string.IsNullOrWhiteSpace(_newTextValue) && _propertyName == "CellularAPN")
        {
            IsError = true;
        }
        else if (_propertyName == "CellularUserName"
            || _propertyName == "CellularPassword")
        {
            IsError = ValidateCellUserPassword();
        }
        NotifyUIForUpdate();
        CompareErrorStateAndPublishMessage();
        return !IsError;
    }

    public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
    {
        // UniqueStr must equal the connected device's model and serial joined by a dash; for
        // example, model X and serial 123 give X-123. A cell whose UniqueStr differs ignores the
        // update.
        if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
        {
            return;
        }
        // A null message reloads unconditionally. Otherwise NeedsUpdate decides, and it may change
        // IsEnabled on the way.
        if (message != null && !NeedsUpdate(message.KeyChanged))
        {
            return;
        }
        ConfigurationValue = GalraLio.Session.ConnectedDevice.Device[_propertyName]?.ToString() ?? "";
    }
    protected override void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
    {
        base.ViewModeChanged(obj);

        // Entering edit mode makes field capacity editable only when the soil type is not Soilless
        // and percent field capacity is enabled.
        if (_propertyName == "FieldCapacity" && !obj.IsViewMode)
        {
            IDevice device = GalraLio.Session.ConnectedDevice.Device;
            IsEnabled = device.Properties.SoilType.Value != SoilType.Soilless && device.Properties.IsPercentFieldCapacityEnabled.Value;
        }
    }

    private bool NeedsUpdate(string keyChanged)
    {
        // Returns true for an empty key or one of three keys that affect field capacity, and
        // recomputes IsEnabled for those. Any other key returns false, so UpdateValues does not
        // reload the shown value.
        if (string.IsNullOrEmpty(keyChanged))
        {
            return true;
        }
        if (keyChanged == "SoilType" && _propertyName == "FieldCapacity")
        {
            IDevice device = GalraLio.Session.ConnectedDevice.Device;
            IsEnabled = device.Properties.SoilType.Value != SoilType.Soilless && device.Properties.IsPercentFieldCapacityEnabled.Value;
            return true;
        }
        if (keyChanged == "PercentFieldCapacityEnabled" && _propertyName == "FieldCapacity")
        {
            IsEnabled = GalraLio.Session.ConnectedDevice.Device.Properties.IsPercentFieldCapacityEnabled.Value;
            return true;
        }
        if (keyChanged == ".Sensor.Enabled" && _propertyName == "FieldCapacity")
        {
            var channels = GalraLio.Session.ConnectedDevice.Device.Properties.Channels;
            // With no soil moisture channel nothing is depended on. Field capacity stays disabled
            // while any channel that this sensor depends on is not logging.
            var soilTemp = channels.FirstOrDefault(x => x.Value.SensorSpec.SensorType == SensorType.VolumetricWaterContent);
            var dependantOns = soilTemp?.Value.DependentOn.ToList() ?? new List<int>();
            // For example, if the water-content channel depends on ordinals 2 and 3 and channel 3
            // has logging off, field capacity is disabled.
            var disabled = channels.Where(z => dependantOns.Contains(z.Value.Ordinal)).Any(x => !x.Value.IsLoggingEnabled);

            IsEnabled = !disabled && GalraLio.Session.ConnectedDevice.Device.Properties.IsPercentFieldCapacityEnabled.Value;
            return true;
        }
        return false;
    }

    private bool ValidateCellUserPassword()
    {
        string username = ((LorraVex.Devices.Properties.IDeviceProperty<string>)DeviceProperties[0]).Value;
        string password = ((LorraVex.Devices.Properties.IDeviceProperty<string>)DeviceProperties[1]).Value;
        // True when exactly one of username and password is empty. A username of u with an empty
        // password gives true and an error; both empty or both set give false.
        bool usernameOrPasswordIsEmpty = username == "" ^ password == "";

        // This flag is true when the APN is not empty. The third SetError argument is therefore
        // true when exactly one credential is empty or the APN is empty.
        bool cellularApnIsEmpty = GalraLio.Session.ConnectedDevice.Device.Properties.CellularAPN.Value != "";

        UIUtilities.SetError(DeviceProperties[1].PropertyName, usernameOrPasswordIsEmpty, usernameOrPasswordIsEmpty || !cellularApnIsEmpty);

        return usernameOrPasswordIsEmpty;
    }

    private void SetPropertyValue(string newTextValue)
    {
        IDeviceProperty deviceProperty = GalraLio.Session.ConnectedDevice.Device[_propertyName];
        if (deviceProperty == null)
        {
            return;
        }
        switch (deviceProperty.PropertyValueType)
        {
            case PropertyValueType.Float32:
                // float.TryParse uses the current culture; text that does not parse leaves the
                // device value unchanged.
                if (float.TryParse(newTextValue, out var floatValue)) ((LorraVex.Devices.Properties.IDeviceProperty<float>)deviceProperty).Value = floatValue;
                break;
            case PropertyValueType.Int32:
                {
                    if (string.IsNullOrWhiteSpace(newTextValue))
                    {
                        // Blank input for an integer property is stored as 0.
                        newTextValue = "0";
                    }
                    if (int.TryParse(newTextValue, out var intValue)) ((LorraVex.Devices.Properties.IDeviceProperty<int>)deviceProperty).Value = intValue;
                    break;
                }
            default:
                ((LorraVex.Devices.Properties.IDeviceProperty<string>)deviceProperty).Value = newTextValue;
                break;
        }
        // Validation runs only after a successful property lookup; a missing property returns
        // early and skips it.
        Validate();
    }
}
