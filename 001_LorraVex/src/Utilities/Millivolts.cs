namespace LorraVex.Utilities;

/// <summary>
/// Millivolts unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class Millivolts : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// SI and US units are the same, so conversion only rounds to 2 decimals.
    /// </summary>
    private Millivolts()
    {
        UnitName = "Millivolts";
        LowConversionFactor = 0.0F;
        HighConversionFactor = 1.0F;
        SIUnit = "mv";
        USUnit = "mv";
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
                _shared = new Millivolts();
            }
            return _shared;
        }
    }
}
