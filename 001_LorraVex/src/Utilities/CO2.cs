namespace LorraVex.Utilities;

/// <summary>
/// CO2 unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class CO2 : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static new IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="CO2"/> class.
    /// </summary>
    private CO2()
    {
        // SI and US units are the same, and "###" rounds readings to whole ppm.
        LowConversionFactor = 0.0F;
        HighConversionFactor = 1.0F;
        UnitName = "CO2";
        SIUnit = "ppm";
        USUnit = "ppm";
        LCDSIUnit = SIUnit;
        LCDUSUnit = USUnit;
        DisplayPattern = "###";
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
                _shared = new CO2();
            }
            return _shared;
        }
    }
}
