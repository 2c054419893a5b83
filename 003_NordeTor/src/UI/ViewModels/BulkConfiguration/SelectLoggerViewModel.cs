/*
 * Lists the logger models a configuration can be made for and hands the picked one on to
 * EditConfigurationViewModel. Init fills Devices with eighteen fixed model numbers, each named
 * through UtilityMethods.ModelNameFromNumber. Setting ConfigurationGroup then removes every model
 * the group already has a configuration for, so the list offers only models the group lacks. Init
 * must run before ConfigurationGroup is assigned, because the setter filters the existing Devices
 * list in place. Choosing a model hides this popup and opens the edit popup with both the summary
 * and the group.
 */
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Devices;
using LorraVex.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    public class SelectLoggerViewModel : BaseViewModel
    {
        private List<DeviceSummary> _devices;
        private ConfigurationGroup _configurationGroup;

        public SelectLoggerViewModel() : base()
        {
            // Wrapped in an async lambda so the hide and the navigation run in order inside the
            // handler.
            DeviceSelectedCommand = new Command(async args => await DeviceSelected(args));
        }

        private async Task DeviceSelected(object obj)
        {
            // The picker's popup is hidden first, and the edit popup is requested only after that
            // task completes.
            await DialogService.Hide();
            var deviceSummary = obj as DeviceSummary;
            // An anonymous object carries both the chosen summary and the group to the edit popup,
            // under the names that it reads.
            await NavigationService.NavigateToAsync<EditConfigurationViewModel>(new { SelectedDevice = deviceSummary, CurrentConfigurationGroup = ConfigurationGroup }, DisplayType.Popup);
        }

        public List<DeviceSummary> Devices
        {
            get => _devices;
            set => SetProperty(ref _devices, value);
        }

        public ICommand DeviceSelectedCommand { get; private set; }

        public ConfigurationGroup ConfigurationGroup
        {
            get => _configurationGroup;
            set
            {
                // The value must not be null, since its Configurations are read on the next line.
                _configurationGroup = value;
                // Collects the model number of each configuration already in the group; duplicates
                // are harmless because the list only feeds Contains.
                var modelNumbersForFiltering = _configurationGroup.Configurations.Select(c => c.Device.Properties.ModelNumber.Value).ToList();
                // Filters the current Devices list in place: assigning another group later filters
                // what is left rather than the full list, unless Init runs again first.
                FiltereDeviceSummary(modelNumbersForFiltering);
            }
        }

        public void Init()
        {
            // Replaces any earlier list with the full set, undoing a previous filter; Devices is a
            // plain List, so the later RemoveAll does not notify bindings, and only assigning the
            // property does.
            this.Devices = new List<DeviceSummary>()
            {
                new DeviceSummary
                {
                    // Each entry's name comes from ModelNameFromNumber for the same number, cast
                    // to short to match ModelNumber.
                    ModelNumber = 9476,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)9476)
                },
                new DeviceSummary
                {
                    ModelNumber = 9218,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)9218)
                },
                new DeviceSummary
                {
                    ModelNumber = 9219,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)9219)
                },
                new DeviceSummary
                {
                    ModelNumber = 9222,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)9222)
                },
                new DeviceSummary
                {
                    ModelNumber = 8705,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8705)
                },
                new DeviceSummary
                {
                    ModelNumber = 8706,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8706)
                },
                new DeviceSummary
                {
                    ModelNumber = 8707,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8707)
                },
                new DeviceSummary
                {
                    ModelNumber = 8708,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8708)
                },
                new DeviceSummary
                {
                    ModelNumber = 9472,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)9472)
                },
                new DeviceSummary
                {
                    ModelNumber = 8961,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8961)
                },
                new DeviceSummary
                {
                    ModelNumber = 8962,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8962)
                },
                new DeviceSummary
                {
                    ModelNumber = 8963,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8963)
                },
                new DeviceSummary
                {
                    ModelNumber = 8964,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8964)
                },
                new DeviceSummary
                {
                    ModelNumber = 8965,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8965)
                },
                new DeviceSummary
                {
                    ModelNumber = 8966,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8966)
                },
                new DeviceSummary
                {
                    ModelNumber = 8967,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)8967)
                },
                new DeviceSummary
                {
                    ModelNumber = 4356,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)4356)
                },
                new DeviceSummary
                {
                    ModelNumber = 4357,
                    DeviceName = UtilityMethods.ModelNameFromNumber((short)4357)
                }
            };
        }


        private void FiltereDeviceSummary(IList<short> devicesToBeFilteredOut)
        {
            // Removes every summary whose model number is in the list: if the group holds a
            // configuration for model 9218, that entry goes and seventeen remain; a Devices still
            // null at this point throws.
            this.Devices.RemoveAll(d => devicesToBeFilteredOut.Contains(d.ModelNumber));
        }
    }
}
