namespace LorraVex.Utilities;

/// <summary>
/// Light unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class Light : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// Initializes a new instance of the <see cref="Light"/> class.
    /// </summary>
    private Light()
    {
        // HighConversionFactor is stored here, but ToSI and ToUS use 10.76396 directly.
        UnitName = "Light";
        this.LowConversionFactor = 0.0F;
        this.HighConversionFactor = 0.092902616f;
        SIUnit = "lux";
        USUnit = "lum";
        LCDSIUnit = SIUnit;
        LCDUSUnit = USUnit;
        this.DisplayPattern = "###";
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
                _shared = new Light();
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
        // For example, 1 * 10.76396 gives 10.76396, which the "###" pattern rounds to 11.
        var lux = inputValue * 10.76396;
        return base.ToSI(lux, isRoundValue);
    }

    /// <summary>
    /// Convert to US unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <returns></returns>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
        // For example, 100 / 10.76396 is about 9.29, which rounds to 9. There is no -888.888 check
        // here.
        var lum = inputValue / 10.76396;
        return base.ToUS(lum, isRoundValue);
    }
}
