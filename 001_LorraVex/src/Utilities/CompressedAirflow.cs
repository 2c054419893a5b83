namespace LorraVex.Utilities;

/// <summary>
/// CompressedAirflow unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class CompressedAirflow : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// SI and US units are the same, so values are only rounded to 2 decimals.
    /// </summary>
    private CompressedAirflow()
    {
        UnitName = "CompressedAirflow";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "scf";
        USUnit = "scf";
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
                _shared = new CompressedAirflow();
            }
            return _shared;
        }
    }
}
