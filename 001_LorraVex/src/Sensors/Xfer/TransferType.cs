namespace LorraVex.Sensors.Xfer;

using Microsoft.Maui.Devices.Sensors;

/// <summary>
/// Defines transfer types
/// </summary>
public enum TransferType
{
    /// <summary>
    /// Temperature Curve - used by temperature sensor
    /// </summary>
    TempCurve,

    /// <summary>
    /// Polynomial Fit
    /// </summary>
    Polynomial,

    /// <summary>
    /// Light
    /// </summary>
    Light
}
