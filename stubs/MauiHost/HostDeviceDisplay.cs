// Stands in for the Windows platform's DeviceDisplay: a desktop screen in landscape.
using Microsoft.Maui.Devices;

namespace MauiHost
{
    /// <summary>
    /// One landscape desktop display that never changes.
    /// </summary>
    sealed class HostDeviceDisplay : IDeviceDisplay
    {
        public bool KeepScreenOn { get; set; }

        public DisplayInfo MainDisplayInfo { get; } =
            new DisplayInfo(1920, 1080, 1, DisplayOrientation.Landscape, DisplayRotation.Rotation0, 60);

        public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged
        {
            add { }
            remove { }
        }
    }
}
