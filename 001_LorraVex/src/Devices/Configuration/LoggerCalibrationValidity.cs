namespace LorraVex.Devices.Configuration;

/// <summary>
/// Logger Calibration validation result.
/// </summary>
public enum LoggerCalibrationValidity
{
    /// <summary>
    /// The EEPROM caldata is valid.
    /// </summary>
    Valid,

    /// <summary>
    /// The EEPROM calibration data was erased (equals to 0xFF bytes).
    /// </summary>
    Default,

    /// <summary>
    /// The EEPROM is corrupt.
    /// </summary>
    Corrupt
}
