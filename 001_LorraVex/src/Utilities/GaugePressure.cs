namespace LorraVex.Utilities;

/// <summary>
/// GaugePressure unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class GaugePressure : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;
    /// <summary>
    /// For example, 1 psi gives 6.89 kPa and 1 kPa gives 0.15 psi, rounded to 2 decimals. Pressure
    /// rounds to 4 decimals instead.
    /// </summary>
    private const double psiToKPaConversion = 6.89475729;
    private const double kPaToPsiConversion = 0.14503774;

    /// <summary>
    /// Initializes a new instance of the <see cref="GaugePressure"/> class.
    /// </summary>
    private GaugePressure()
    {
        UnitName = "GaugePressure";
        LowConversionFactor = 0.0F;
        // HighConversionFactor holds the kPa-to-psi factor, narrowed to float.
        HighConversionFactor = (float)kPaToPsiConversion;
        SIUnit = "kPa";
        USUnit = "psi";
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
                _shared = new GaugePressure();
            }
            return _shared;
        }
    }

    /// <summary>
    /// Convert to SI unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <param name="isRoundValue">if set to <c>true</c> [is round value].</param>
    /// <returns></returns>
    public override double ToSI(double inputValue, bool isRoundValue = true)
    {
        // This has no -888.888 check, so that value is scaled.
        return base.ToSI(inputValue * psiToKPaConversion, isRoundValue);
    }

    /// <summary>
    /// Convert to US unit.
    /// </summary>
    /// <param name="inputValue">The input value.</param>
    /// <param name="isRoundValue">if set to <c>true</c> [is round value].</param>
    /// <returns></returns>
    public override double ToUS(double inputValue, bool isRoundValue = true)
    {
        return base.ToUS(inputValue * kPaToPsiConversion, isRoundValue);
    }
}
