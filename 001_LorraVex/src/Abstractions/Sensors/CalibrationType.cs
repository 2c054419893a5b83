namespace LorraVex.Abstractions.Sensors
{
    /// <summary>
    /// Calibration option of a UX90 channel, stored as an int in CalibrationOption. Disabled is 0,
    /// so any option above 0 is an enabled calibration.
    /// </summary>
    public enum CalibrationType
    {
        Disabled = 0,
        Absolute = 1,
        Relative = 2
    }
}
