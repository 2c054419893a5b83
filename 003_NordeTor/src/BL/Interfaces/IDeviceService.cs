using LorraVex.Devices;
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// Defines the type of service provided by the platform BL
    /// </summary>
    public interface IDeviceService
    {
        /// <summary>
        /// Returns the devices currently known.
        /// </summary>
        List<IDevice> GetDevices();
        List<string> GetGroups();
        /// <summary>
        /// Connects to the device, using the password for authentication; the token cancels the
        /// attempt.
        /// </summary>
        void Connect(IDevice device, string password, CancellationToken cancellationToken);
        /// <summary>
        /// Result reports whether the disconnect succeeded.
        /// </summary>
        Task<bool> Disconnect(IDevice device);
        bool IsAlarmSet();
        Task<bool> SetPassword(string passkey);
        void ConfigureDevice(IDevice device);
        /// <summary>
        /// Restores the device to its prior state.
        /// </summary>
        void RollbackDevice(IDevice _device);

        Device ConnectedDevice { get; set; }

        /// <summary>
        /// Starts scanning for devices; StopDiscovery ends it.
        /// </summary>
        void StartDiscovery();
        void StopDiscovery();

        /// <summary>
        /// Note: This command does not wait for the logger to launch.
        /// </summary>
        /// <param name="device"></param>
        void LaunchShuttle(IDevice device, int shuttleWrittenBanks);

        /// <summary>
        /// Result reports whether the clock was set.
        /// </summary>
        Task<bool> SetShuttleClock(IDevice device);
    }
}
