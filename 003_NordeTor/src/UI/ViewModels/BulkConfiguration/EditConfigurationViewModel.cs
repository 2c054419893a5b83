using System.Windows.Input;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    /// <summary>
    /// Popup view model for editing one logger's settings before they are saved into a group.
    /// </summary>
    public class EditConfigurationViewModel : BaseViewModel
    {
        private Configuration _configuration;
        private DeviceSummary _deviceSummary;

        public EditConfigurationViewModel() : base()
        {
            SaveCommand = new Command(Save);
        }

        public Configuration Configuration
        {
            get => _configuration;
            set => SetProperty(ref _configuration, value);
        }

        public DeviceSummary DeviceSummary
        {
            get => _deviceSummary;
            set => SetProperty(ref _deviceSummary, value);
        }

        /// <summary>
        /// Must be set before Save runs, since Save adds to this group's collection.
        /// </summary>
        public ConfigurationGroup ConfigurationGroup { get; internal set; }

        public ICommand SaveCommand { get; private set; }

        /// <summary>
        /// Makes the configuration of the picked model: a logger of that model that is not
        /// connected (no serial number), named as the summary names it, with the properties of the
        /// model's definition file, as a connecting logger gets them. The settings cells read the
        /// session's device, so it is this configuration's while the popup edits it.
        /// </summary>
        public void Init()
        {
            var device = new Device(NorsaFen.Current.Logger, true);
            device.Properties.SetValue("SerialNumber", string.Empty, false, true, PropertyType.ReadOnly);
            device.Properties.SetValue("ModelNumber", DeviceSummary.ModelNumber, false, true, PropertyType.ReadOnly);
            device.Properties.SetValue("DeviceType", DeviceSummary.ModelNumber.GetDeviceType(), false, true, PropertyType.ReadOnly);
            device.Properties.SetValue("DeviceName", DeviceSummary.DeviceName);
            device.MergeNewProperties(new JsonPropertyParser(NorsaFen.Current.Logger).ParseLoggerJsonFile(UtilityMethods.GetModelNumberFromPID(DeviceSummary.ModelNumber), true, false));
            // Converted as a logger's properties are when its header is not a valid one.
            var conversions = new PropertyConversions(device, NorsaFen.Current.Logger);
            conversions.ConvertInboundInvalidHeaderProperties(device);
            conversions.PostProcessInboundProperties();

            GalraLio.Session.ConnectedDevice = new DeviceInfoViewModel(device);
            Configuration = new Configuration
            {
                ConfigurationName = DeviceSummary.DeviceName,
                Device = device
            };
        }

        /// <summary>
        /// The summary is refreshed from the device before the configuration joins the group, so
        /// lists show current values; then all dialogs close.
        /// </summary>
        private void Save(object obj)
        {
            Configuration.UpdateConfigurationSummary(Configuration.Device as Device);
            ConfigurationGroup.Configurations.Add(Configuration);
            DialogService.HideAll();
        }
    }
}
