/*
 * Drives a configuration cell that shows radio options for one device property, either
 * SelectedNetworkType or a true/false property. The constructor reads the property name and its
 * options from the config dictionary. UpdateValues then reads the device's current value, maps it
 * to an option Value, ticks the matching option and puts its label in ConfigurationValue.
 * OptionSelected writes the picked option back to the device, publishes a change message and
 * refreshes. For IsGatewayLogger, switching into edit mode also decides from the cloud account
 * state whether the options are shown.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Cloud.Services;
using LorraVex.Common.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class RadioButtonsViewModel : ConfigViewCellViewModel
    {
        private readonly string _propertyName;
        private ObservableCollection<IOptionItem> _options;
        private string _infoMessageString;
        private bool _isVisible;
        private bool _isGateway;

        public ObservableCollection<IOptionItem> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        public string InfoMessageString
        {
            get => _infoMessageString;
            set => SetProperty(ref _infoMessageString, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public bool IsGateway
        {
            get => _isGateway;
            set => SetProperty(ref _isGateway, value);
        }

        public RadioButtonsViewModel(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            var list = new ObservableCollection<IOptionItem>();
            // config["PropertyName"] is a list whose first item names the property.
            // config[thatName] is a list of dictionaries: Name is both the resource key for the
            // label and OptionKey, and Value is parsed as an int. For example, PropertyName ["A"]
            // with A [{Name "X", Value 0}, {Name "Y", Value 1}] gives two options with Values 0
            // and 1.
            _propertyName = ((List<object>)config["PropertyName"]).First().ToString();
            foreach (var val in (List<object>)config[_propertyName])
            {
                string name = ((Dictionary<string, object>)val)["Name"] as string;
                string option = ResourceLoader.GetResource(name);
                list.Add(new OptionItem() {IsCheckVisible = false, Option = option, OptionKey = name, 
                    Value = int.Parse(((Dictionary<string, object>)val)["Value"].ToString()) });
            }
            // Visibility starts from whether the connected device is a gateway; for
            // IsGatewayLogger, ViewModeChanged can change it later.
            IsVisible = IsGateway = GalraLio.Session.ConnectedDevice.Device.Properties.IsGateway.Value;
            Options = list;
            SetDefaultValues();
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();
            UpdateValues();
        }

        public override void SaveProperty()
        {
           
        }

        public override bool Validate()
        {
            return true;
        }

        [ReviewLater("InfoMessageString is not being used anywhere, need to check if it is required or not")]
        protected override void ViewModeChanged(ConfigurationViewModeChangedMessage args)
        {
            base.ViewModeChanged(args);
            // Only a switch into edit mode re-evaluates availability.
            if (args.IsViewMode) { return; }
            if (_propertyName.Equals("IsGatewayLogger"))
            {
                if (Options.Count <= 0)
                    return;
                try
                {
                    IAccountService cloudService = null;
                    // Only MX devices get an account service. For any other type cloudService
                    // stays null, so a user without IsNghlUser always lands in the hidden branch.
                    if (GalraLio.Session.ConnectedDevice.Device.Properties.DeviceType.Value == DeviceType.MX)
                        cloudService = LorraVex.NorsaFen.Current.CloudManager.HOBOlink;
                    if (!LorraVex.NorsaFen.IsNghlUser && 
                            (cloudService?.Account == null || !Preferences.UploadData))
                    {
                        IsEnabled = false;
                        IsVisible = false;
                        InfoMessageString = AppResources.UploadViaVELRAVIKCloudMsgNotConnected;
                    }
                    else
                    {
                        IsEnabled = true;
                        IsVisible = true;
                        var sb = new StringBuilder();
                        sb.Append(AppResources.LabelUsernameTag);
                        // When cloudService is null the null-conditional chain yields null and
                        // nothing is appended after the tag.
                        sb.Append(cloudService?.Account.Username);
                        if (LorraVex.NorsaFen.IsNghlUser)
                            sb.Append($" ({SecureStorageUtility.NghlCurrentOrg})");
                        InfoMessageString = sb.ToString();
                    }
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, "RadioButtonsViewModel ViewModeChanged error " + ex.Message, ex.StackTrace ?? string.Empty, 
                        nameof(ViewModeChanged));
                }
                UpdateValues();
            }
        }

        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            // Same early returns as in NetworkSettingsPopupViewModel: a different device or a
            // single-key message leaves the ticks as they are.
            if (UniqueStr != $"{GalraLio.Session.ConnectedDevice.Device.Properties.ModelNumber.Value}-{GalraLio.Session.ConnectedDevice.Device.Properties.SerialNumber.Value}")
                return;
            if (message != null && !string.IsNullOrEmpty(message.KeyChanged)) { return; }
            try
            {
                var value = GalraLio.Session.ConnectedDevice.Device[_propertyName].ToString();
                var index = 0;
                // For SelectedNetworkType the index is the enum's integer value. An integer of 2
                // or a stored "-1" is replaced by Ethernet on the device, with index 0.
                if (_propertyName == "SelectedNetworkType")
                {
                    index = EnumHelper.ToInt<GatewayNetworkType>(value);
                    if (index == 2 || value == "-1")
                    {
                        index = 0;
                        ((IDeviceProperty<GatewayNetworkType>)GalraLio.Session.ConnectedDevice.Device[_propertyName]).Value = GatewayNetworkType.Ethernet;
                    }
                }
                else
                {
                    // Boolean properties map false to 0 and true to 1; a value that can't be read
                    // falls back to the first option's Value.
                    if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out bool res))
                        index = Convert.ToInt32(res);
                    else if (Options != null && Options[0] != null)
                        index = (int)Options[0].Value;
                }
                if (Options != null)
                {
                    // Every option whose Value equals index is ticked, so options sharing a Value
                    // are ticked together. If none matches, First throws, the catch logs it and
                    // ConfigurationValue keeps its old text.
                    foreach (var opt in Options)
                        opt.IsCheckVisible = (int)opt.Value == index;
                    if (IsVisible)
                        ConfigurationValue = Options.First(o => o.IsCheckVisible).Option;
                    else
                        ConfigurationValue = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, ex.Message, ex.StackTrace, nameof(UpdateValues));
            }
        }

        /// <summary>
        /// For SelectedNetworkType the Value becomes a GatewayNetworkType, written through the
        /// indexer and the GatewayNetworkType property. For other properties Convert.ToBoolean
        /// turns 0 into false and any other number into true. Both branches publish a message
        /// naming the property, the boolean one also carrying the new value, then refresh the
        /// ticks.
        /// </summary>
        internal void OptionSelected(IOptionItem selectedOption)
        {
            // IndexOf gives -1 for an option that isn't in the collection, and the indexer on the
            // next line then throws.
            int selectedIndex = _options.IndexOf(selectedOption);
            var value = int.Parse(Options[selectedIndex].Value.ToString());
            if (_propertyName == "SelectedNetworkType")
            {
                var type = EnumHelper.ToEnum<GatewayNetworkType>(value);
                ((IDeviceProperty<GatewayNetworkType>)GalraLio.Session.ConnectedDevice.Device[_propertyName]).Value = type;
                GalraLio.Session.ConnectedDevice.Device.Properties.GatewayNetworkType.Value = type;
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(_propertyName));
            }
            else
            {
                var val = Convert.ToBoolean(value);
                ((IDeviceProperty<bool>)GalraLio.Session.ConnectedDevice.Device[_propertyName]).Value = val;
                GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage(_propertyName, val));
            }
            UpdateValues();
        }
    }
}
