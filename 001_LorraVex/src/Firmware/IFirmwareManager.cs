using LorraVex.Cloud.Services;
using LorraVex.Devices;
using LorraVex.Sensors;

namespace LorraVex.Firmware;

/// <summary>
/// Interface that defines the contract for managing the firmware of devices.
/// </summary>
public interface IFirmwareManager
{
    /// <summary>
    /// This needs an account service to look up firmware, which the availability checks below
    /// presumably use.
    /// </summary>
    Task FetchFirmwareInformation(IAccountService accountService);

    /// <summary>
    /// Checks whether a new firmware is available for the specified device.
    /// </summary>
    /// <param name="device">The device to check for firmware updates.</param>
    /// <returns>True if a new firmware is available, otherwise false.</returns>
    bool IsNewFirmwareAvailable(IDevice device);

    /// <summary>
    /// Updates the firmware of the specified device.
    /// </summary>
    /// <param name="device">The device to update the firmware for.</param>
    /// <param name="modelNumber">The model number of the device.</param>
    /// <param name="accountService">Account service for cloud based firmware update.</param>
    /// <param name="cancellationToken">Cancelation token.</param>
    Task UpdateFirmWare(IDevice device, int modelNumber, IAccountService accountService, CancellationToken cancellationToken);


    /// <summary>
    /// Updates the firmware of the specified device.
    /// </summary>
    /// <param name="device">The device to update the firmware for.</param>
    /// <param name="fwImage">The firmware to upload.</param>
    /// <param name="firmwareType">The firmware type.</param>
    /// <param name="cancellationToken">Cancelation token.</param>
    Task UpdateFirmWare(IDevice device, byte[] fwImage, FirmwareType firmwareType, CancellationToken cancellationToken);

    /// <summary>
    /// The sensor overloads target a single sensor port rather than the whole device, one fetching
    /// its image through the account service and the other taking a supplied image.
    /// </summary>
    Task UpdateSensorFirmWare(IDevice device, ISensorPort sensorPort, IAccountService accountService, CancellationToken cancellationToken);

    Task UpdateSensorFirmWare(IDevice device, ISensorPort sensorPort, byte[] fwImage, CancellationToken cancellationToken);

    /// <summary>
    /// Sensor availability is checked per port, separately from the device check.
    /// </summary>
    bool IsNewSensorFirmwareAvailable(IDevice device, ISensorPort sensorPort);

    /// <summary>
    /// Returns the new radio firmware version, with the PIC version read through a separate method.
    /// </summary>
    ushort GetNewRadioFirmwareVersion(IDevice device);

    ushort GetNewPicFirmwareVersion(IDevice device);
}
