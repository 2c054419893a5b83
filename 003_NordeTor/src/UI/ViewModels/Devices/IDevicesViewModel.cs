/*
 * Exposes a settable observable collection of IDeviceInfo named FilteredDevices.
 */
using NordeTor.BL.Interfaces;
using System.Collections.ObjectModel;

namespace NordeTor.UI.ViewModels.Devices
{
    public interface IDevicesViewModel
    {
        ObservableCollection<IDeviceInfo> FilteredDevices { get; set; }
    }
}
