namespace LorraVex.Utilities;

/// <summary>
/// Voltage unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class Voltage : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="Voltage"/> class.
    /// </summary>
    private Voltage()
    {
        UnitName = "Voltage";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        // The SI and US labels differ only in case, and the value is not scaled.
        SIUnit = "v";
        USUnit = "V";
        LCDSIUnit = SIUnit;
        LCDUSUnit = USUnit;
        this.DisplayPattern = "###.##";
    }

    /// <summary>
    /// Gets the shared reference.
    /// </summary>
    /// <value>
    /// The shared reference.
    /// </value>
    public static IUnit Shared
    {
        get
        {
            if (_shared == null)
            {
                _shared = new Voltage();
            }
            return _shared;
        }
    }
}
