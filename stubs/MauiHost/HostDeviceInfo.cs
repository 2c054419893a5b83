// Stands in for the Windows platform's DeviceInfo: this host runs the program's only head, the
// Windows desktop one, so it reports WinUI on a desktop.
using System.Runtime.InteropServices;
using Microsoft.Maui.Devices;

namespace MauiHost
{
    /// <summary>
    /// The machine this host runs on, reported as a WinUI desktop.
    /// </summary>
    sealed class HostDeviceInfo : IDeviceInfo
    {
        public string Model => RuntimeInformation.OSDescription;

        public string Manufacturer => RuntimeInformation.OSArchitecture.ToString();

        public string Name => Environment.MachineName;

        public string VersionString => Version.ToString();

        public Version Version => Environment.OSVersion.Version;

        public DevicePlatform Platform => DevicePlatform.WinUI;

        public DeviceIdiom Idiom => DeviceIdiom.Desktop;

        public DeviceType DeviceType => DeviceType.Physical;
    }
}
