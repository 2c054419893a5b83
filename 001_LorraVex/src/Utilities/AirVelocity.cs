namespace LorraVex.Utilities;

/// <summary>
/// AirVelocity unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class AirVelocity : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;
    /// <summary>
    /// For example, 100 fpm * 0.0051 = 0.51 m/s, and 1 m/s * 196.85 = 196.85 fpm.
    /// </summary>
    private const double fmToMs = 0.0051;
    private const double msTofm = 196.85;

    private AirVelocity()
    {
        UnitName = "AirVelocity";
        LowConversionFactor = 0f;
        HighConversionFactor = 196.85039f;
        SIUnit = "ms";
        USUnit = "fpm";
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
                _shared = new AirVelocity();
            }
            return _shared;
        }
    }

    /// <summary>
    /// Convert to SI unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <returns></returns>
    public override double ToSI(double inputValue, bool isRoundValue = true)
    {
        // This has no -888.888 check, so that value gets scaled like any other.
        return base.ToSI(inputValue * fmToMs, isRoundValue);
    }

    /// <summary>
    /// Convert to US unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <returns></returns>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
        return base.ToUS(inputValue * msTofm, isRoundValue);
    }
}
