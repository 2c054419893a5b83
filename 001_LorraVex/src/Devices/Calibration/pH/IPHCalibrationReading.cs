namespace LorraVex.Devices.Calibration.pH;

/// <summary>
/// Represents a pH calibration reading.
/// </summary>
public interface IPHCalibrationReading
{
    /// <summary>
    /// Temperature in degrees Celsius and electrode potential in millivolts, recorded alongside the
    /// nominal buffer pH.
    /// </summary>
    double TempC { get; }

    double Mv { get; }

    double BufferPH { get; }
}
