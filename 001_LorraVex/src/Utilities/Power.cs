namespace LorraVex.Utilities;

/// <summary>
/// Power unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class Power : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="Power"/> class.
    /// </summary>
    private Power()
    {
        // Power is not scaled, and kW is used for both systems.
        UnitName = "Power";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "kW";
        USUnit = "kW";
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
                _shared = new Power();
            }
            return _shared;
        }
    }
}
