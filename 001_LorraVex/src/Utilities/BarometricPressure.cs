namespace LorraVex.Utilities;

/// <summary>
/// BarometricPressure unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class BarometricPressure : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;
    /// <summary>
    /// These are the same factors as DifferentialPressure. For example, 10 gives 24.91 in ToSI.
    /// </summary>
    private const double inwToMba = 0.40146307866177;
    private const double mbaToinw = 2.490889083333348;

    private BarometricPressure()
    {
        UnitName = "BarometricPressure";
        LowConversionFactor = 0f;
        HighConversionFactor = (float)inwToMba;
        SIUnit = "mba";
        USUnit = "inw";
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
                _shared = new BarometricPressure();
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
        // This has no -888.888 check, so that value is scaled.
        return base.ToSI(inputValue * mbaToinw, isRoundValue);
    }

    /// <summary>
    /// Convert to US unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <returns></returns>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
        return base.ToUS(inputValue * inwToMba, isRoundValue);
    }
}
