namespace LorraVex.Utilities;

/// <summary>
/// VolatileOrganicCompound unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class VolatileOrganicCompound : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// SI and US are both ppm, and values round to whole numbers.
    /// </summary>
    private VolatileOrganicCompound()
    {
        UnitName = "VolatileOrganicCompound";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "ppm";
        USUnit = "ppm";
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
                _shared = new VolatileOrganicCompound();
            }
            return _shared;
        }
    }
}
