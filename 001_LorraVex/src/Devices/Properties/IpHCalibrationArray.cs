namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents the pH calibrations of a device.
/// </summary>
public interface IpHCalibrationArray : IList<IpHCalibration>
{
}
