namespace LorraVex.Utilities;

/// <summary>
/// PH unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class pH : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// Conversion leaves pH unscaled and only rounds it to 2 decimals.
    /// </summary>
    private pH()
    {
        UnitName = "pH";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "pH";
        USUnit = "pH";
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
                _shared = new pH();
            }
            return _shared;
        }
    }
}
