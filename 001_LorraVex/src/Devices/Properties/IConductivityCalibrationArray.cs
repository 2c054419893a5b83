namespace LorraVex.Devices.Properties;

/// <summary>
/// Represents the conductivity calibrations of a device.
/// </summary>
public interface IConductivityCalibrationArray : IList<IConductivityCalibration>
{
}
