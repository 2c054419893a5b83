namespace LorraVex.Utilities;

/// <summary>
/// PowerFactor unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class PowerFactor : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static new IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="PowerFactor"/> class.
    /// </summary>
    private PowerFactor()
    {
        // The "##.##" pattern rounds power factor to 2 decimals, and no scaling is applied.
        LowConversionFactor = 0.0F;
        HighConversionFactor = 1.0F;
        UnitName = "PowerFactor";
        SIUnit = "PF";
        USUnit = "PF";
        LCDSIUnit = SIUnit;
        LCDUSUnit = USUnit;
        DisplayPattern = "##.##";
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
                _shared = new PowerFactor();
            }
            return _shared;
        }
    }
}
