using System.Collections.Generic;

namespace LorraVex.Devices.Properties;

/// <summary>
/// Implements <see cref="IConductivityCalibrationArray"/> interface.
/// </summary>
public class ConductivityCalibrationArray
  : List<IConductivityCalibration>, IConductivityCalibrationArray
{
}
