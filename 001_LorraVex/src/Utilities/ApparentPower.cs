namespace LorraVex.Utilities;

/// <summary>
/// ApparentPower unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class ApparentPower : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="ApparentPower"/> class.
    /// </summary>
    private ApparentPower()
    {
        // SI and US units are the same, so conversion only rounds to 2 decimals.
        UnitName = "ApparentPower";
        LowConversionFactor = 0.0F;
        HighConversionFactor = 1.0F;
        SIUnit = "VA";
        USUnit = "VA";
        LCDSIUnit = "VA";
        LCDUSUnit = "VA";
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
                _shared = new ApparentPower();
            }
            return _shared;
        }
    }
}
