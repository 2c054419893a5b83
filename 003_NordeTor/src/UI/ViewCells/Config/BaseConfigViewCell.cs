/*
 * Picks a view model for one configuration entry from its "Type" value, sets it as the binding
 * context, and lets callers refresh that model or share it with an expander child.
 * UpdateBindingContext has to run before UpdateConfigAndPropertyEntry or SetContentToExpander,
 * because both use the BindingContext it creates. SetParentSection must come before
 * UpdateBindingContext for the section name to reach the model.
 * ShouldProceedSelectionChangeRequest checks the stored property list and asks for confirmation
 * before some boolean changes go ahead.
 */
using NordeTor.BL.Helpers;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config
{
    public class BaseConfigViewCell : ContentView
    {
        /// <summary>
        /// Stays null until SetParentSection is called, and is copied to the view model only when
        /// it is not null or whitespace.
        /// </summary>
        private string? _parentSection;
        private Dictionary<string, object> _config;
        private List<IDeviceProperty> _deviceProperties;

        /// <summary>
        /// Only stores the arguments and creates no binding context, so UpdateBindingContext still
        /// has to be called before the cell shows anything.
        /// </summary>
        public BaseConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
        {
            _config = config;
            _deviceProperties = deviceProperties;
        }

        /// <summary>
        /// Takes effect only on the next UpdateBindingContext call and does not change a view model
        /// that already exists.
        /// </summary>
        public void SetParentSection(string section)
        {
            _parentSection = section;
        }

        /// <summary>
        /// Reads the arguments, not the stored fields. A config without a "Type" key throws
        /// KeyNotFoundException, and a null Type value throws when ToString is called on it.
        /// </summary>
        public virtual void UpdateBindingContext(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
        {
            switch (config["Type"].ToString())
            {
                // Each case label must match the config's Type string exactly, character for
                // character, or the entry falls to the default branch.
                case "OnOffSwtich":
                    BindingContext = new SwitchViewCellViewModel(config, deviceProperties);
                    break;
                case "Entry":
                    BindingContext = new TextEntryConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "OptionsSelect":
                    BindingContext = new OptionsSelectViewModel(config, deviceProperties);
                    break;
                case "SensorConfig":
                    BindingContext = new NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration.SensorConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "StopLogging":
                    BindingContext = new StopLoggingPopupViewModel(config, deviceProperties);
                    break;
                case "StartLogging":
                    BindingContext = new StartLoggingPopupViewModel(config, deviceProperties);
                    break;
                case "LoggingInterval":
                    // Reads the first property, so the list must not be empty here. A first
                    // property named "LoggingIntervals" selects the multiple-interval model, and
                    // any other name selects the single-interval one.
                    if (deviceProperties[0].PropertyName == "LoggingIntervals")
                        BindingContext = new ViewModels.ConfigViewModels.MultipleLoggingIntervalConfigViewCellViewModel(config, deviceProperties);
                    else
                        BindingContext = new ViewModels.ConfigViewModels.LoggingIntervalConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "LoggingMode":
                    BindingContext = new ViewModels.ConfigViewModels.LoggingModeConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "LoggingCapacity":
                // Both Type values use the same text-info model.
                case "WaterLevel":
                    BindingContext = new ViewModels.ConfigViewModels.TextInfoConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "NetworkSettings":
                    BindingContext = new ViewModels.ConfigViewModels.NetworkSettingsPopupViewModel(config, deviceProperties);
                    break;
                case "RadioSelection":
                    BindingContext = new RadioButtonsViewModel(config, deviceProperties);
                    break;
                case "WiFiConfig":
                    BindingContext = new WiFiConfigViewModel(config, deviceProperties);
                    break;
                case "EthernetConfig":
                    BindingContext = new EthernetConfigViewModel(config, deviceProperties);
                    break;
                case "TimeZone":
                    // Unlike the other cases, this one also passes true and the shared time zone
                    // held statically on ConfigurationViewModel.
                    BindingContext = new TimeZoneLoggingPopupViewModel(config, deviceProperties, true, ConfigurationViewModel.SelectedTimeZone);
                    break;
                case "StaticInfo":
                    BindingContext = new InfoConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "MultiRateLoggingInterval":
                    BindingContext = new MBUSMultiRateLoggingConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "ConfigLock":
                    BindingContext = new ConfigLockViewCellViewModel(config, deviceProperties);
                    break;
                case "HoboLinkIntegration":
                    BindingContext = new UploadDataConfigViewCellViewModel(config, deviceProperties);
                    break;
                case "InternalExternalLoggingConfig":
                    BindingContext = new NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration.InternalExternalLoggingTypeViewModel(config, deviceProperties);
                    break;
                case "LCDConfig":
                    BindingContext = new NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration.LCDConfigViewModel(config, deviceProperties);
                    break;
                case "SensorConfigWithStats":
                    BindingContext = new NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration.SensorConfigWithStatsViewModel(config, deviceProperties);
                    break;
                case "WiperSettings":
                    BindingContext = new WiperSettingsConfigViewCellViewModel(config, deviceProperties);
                    break;
                // Any unlisted Type falls back to the static info model, so the cell always gets a
                // binding context.
                default:
                    BindingContext = new InfoConfigViewCellViewModel(config, deviceProperties);
                    break;
            }
            // The cast throws InvalidCastException when the model does not derive from
            // ConfigViewCellViewModel. The catch logs the model's type and carries on, so the
            // AutomationId binding below is still set.
            try
            {
                if (!string.IsNullOrWhiteSpace(_parentSection))
                {
                    ((ConfigViewCellViewModel)BindingContext).ParentSectionName = _parentSection;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, $"BindingContext is not of type ConfigViewCellViewModel. Type of BindingContext is {BindingContext}", ex.StackTrace, "UpdateBindingContext");
            }
            // Appends "ViewCell" to the model's ConfigurationNameKey, so a key of "LoggingMode"
            // gives the AutomationId "LoggingModeViewCell".
            this.SetBinding(AutomationIdProperty, new Binding { Source = BindingContext, Path = "ConfigurationNameKey", Mode = BindingMode.OneWay, StringFormat = "{0:S}ViewCell" });
        }

        /// <summary>
        /// Replaces the stored fields and asks the existing model to refresh, but neither passes
        /// the new config to it nor rebuilds it. A change of Type therefore needs
        /// UpdateBindingContext. The cast throws if no compatible model is bound yet.
        /// </summary>
        public virtual void UpdateConfigAndPropertyEntry(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
        {
            _config = config;
            _deviceProperties = deviceProperties;
            ((ConfigViewCellViewModel)BindingContext).UpdateValues();
        }

        public virtual bool SetContentToExpander(View childView)
        {
            // The child shares this cell's view model, so both bind to the same state. The base
            // version always returns true.
            childView.BindingContext = BindingContext;
            return true;
        }

        /// <summary>
        /// AudibleAlarms is checked before PowerSaveBLEMode. The value must be a boxed bool, or the
        /// cast throws. The method returns true when the list is null or has neither property.
        /// </summary>
        protected async Task<bool> ShouldProceedSelectionChangeRequest(object value)
        {
            if (_deviceProperties?.FirstOrDefault(p => p.PropertyName.Equals("AudibleAlarms")) is not null)
            {
                if ((bool)value)
                {
                    // Turns the callback-style dialog into an awaitable result, so the method
                    // finishes only after the user answers: Yes gives true, No gives false.
                    TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleAudibleAlarmConfirmation, string.Format(AppResources.MessageAudibleAlarmConfirmation, Environment.NewLine, Environment.NewLine), string.Empty, AppResources.ButtonYes, AppResources.ButtonNo, (result) =>
                    {
                        if (result)
                        {
                            tcs.SetResult(true);
                        }
                        else
                        {
                            tcs.SetResult(false);
                        }
                    });
                    return await tcs.Task;
                }
                else
                {
                    // Turning audible alarms off needs no confirmation.
                    return true;
                }
            }
            else if (_deviceProperties?.FirstOrDefault(p => p.PropertyName.Equals("PowerSaveBLEMode")) is not null)
            {
                // Turning power save off only shows an OK notice, and the change goes ahead either
                // way.
                if (!(bool)value)
                {
                    await BaseViewModel.DialogService.ShowMessage(AppResources.TitleBluetoothAlwaysOn, AppResources.WarningPowerSavingModeOn, string.Empty, AppResources.ButtonOK);
                }
                return true;
            }
            else
                return true;
        }

        /// <summary>
        /// Empty in the base class; subclasses can override it to release what they hold.
        /// </summary>
        public virtual void TakeDown()
        {
        }
    }
}
