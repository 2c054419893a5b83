/*
 * Builds the device list for display from the model numbers the NordeTor service reports, drops
 * three excluded HX models, and flags the two box models as limited-configuration devices. The
 * service is resolved from NorsaFen.Current inside the constructor, so it must be registered
 * before this view model is created. The link command turns a model number into a URI through the
 * converter and opens it with the platform service.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.UI.Converters.PIDConverters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Common;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels
{
    public class SupportedDevicesViewModel : BaseViewModel
    {
        private readonly IPlatformService _platformService;

        private ObservableCollection<SupportedDeviceModel> _supportedDevices;
        public ObservableCollection<SupportedDeviceModel> SupportedDevices
        {
            get => _supportedDevices;
            set => SetProperty(ref _supportedDevices, value);
        }

        public ICommand OpenLinkCommand { get; set; }

        public SupportedDevicesViewModel(IPlatformService platformService)
        {
            _platformService = platformService;
            var nordeTorService = NorsaFen.Current.GetInstance<INordeTorService>();
            SupportedDevices = new ObservableCollection<SupportedDeviceModel>();
            var notAvailableAllDevicesModelNumbers = new List<String>() { ((short)LorraVex.HOBO.DeviceModels.HX).ToString(), ((short)LorraVex.HOBO.DeviceModels.HX_DA).ToString(), ((short)LorraVex.HOBO.DeviceModels.HX_DA_LR).ToString() };

            // Except compares strings, so entries match only in the same decimal form as the short
            // enum values; it also drops duplicate model numbers.
            foreach (var device in nordeTorService.GetSupportedDevices().Except(notAvailableAllDevicesModelNumbers))
            {
                // short.Parse throws if a supported device string is not a valid short number.
                SupportedDevices.Add(new SupportedDeviceModel
                {
                    ModelNumber = device.ToString(),
                    ModelName = UtilityMethods.ModelNameFromNumber(short.Parse(device)),
                    IsLimitedConfigurationDevice = device == ((short)LorraVex.HOBO.DeviceModels.BOX_HOBO).ToString() || device == ((short)LorraVex.HOBO.DeviceModels.BOX_ENERCO).ToString()
                });
            }
            OpenLinkCommand = new AsyncCommand<string>(HandleOpenLinkCommand);
        }
        private async Task HandleOpenLinkCommand(string modelNumber)
        {
            // A null or empty parameter opens nothing.
            if (string.IsNullOrEmpty(modelNumber)) return;
            var pidToUriconverter = new PIDToUriConverter();
            var url = (string)pidToUriconverter.Convert(modelNumber, null, null, null);
            await _platformService.OpenUriAsync(url);
        }
    }
}
