namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IpHCalibrationArray"/> interface.
/// </summary>
public class PHCalibrationArray
  : List<IpHCalibration>, IpHCalibrationArray
{
}
