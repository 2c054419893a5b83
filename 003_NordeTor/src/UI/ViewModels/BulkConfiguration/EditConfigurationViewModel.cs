using System.Windows.Input;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Utilities;
using LorraVex.Devices;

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

        public void Init()
        {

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
