namespace LorraVex.Utilities;

/// <summary>
/// DCCurrent unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class DCCurrent : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static new IUnit _shared;

    /// <summary>
    /// DC current is not scaled and is rounded to 2 decimals.
    /// </summary>
    private DCCurrent()
    {
        UnitName = "DCCurrent";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "amp";
        USUnit = "amp";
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
                _shared = new DCCurrent();
            }
            return _shared;
        }
    }
}
