namespace LorraVex.Utilities;

/// <summary>
/// ACCurrent unit
/// </summary>
/// <seealso cref="LorraVex.Utilities.Unit" />
class ACCurrent : Unit
{
    /// <summary>
    /// shared reference
    /// </summary>
    private static new IUnit _shared;

    /// <summary>
    /// The "###.###" pattern keeps 3 decimals for AC current, for example 1.23456 becomes 1.235.
    /// </summary>
    private ACCurrent()
    {
        UnitName = "ACCurrent";
        LowConversionFactor = 0f;
        HighConversionFactor = 1f;
        SIUnit = "amp";
        USUnit = "amp";
        LCDSIUnit = SIUnit;
        LCDUSUnit = USUnit;
        this.DisplayPattern = "###.###";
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
                _shared = new ACCurrent();
            }
            return _shared;
        }
    }
}
