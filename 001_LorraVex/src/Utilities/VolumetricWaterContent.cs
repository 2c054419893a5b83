namespace LorraVex.Utilities;

/// <summary>
/// VolumetricWaterContent unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class VolumetricWaterContent : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static IUnit _shared;

    /// <summary>
    /// The ratio is not scaled and is rounded to 2 decimals.
    /// </summary>
    private VolumetricWaterContent()
    {
        UnitName = "VolumetricWaterContent";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "m3/m3";
        USUnit = "m3/m3";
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
                _shared = new VolumetricWaterContent();
            }
            return _shared;
        }
    }
}
