namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    /// <summary>
    /// What an internal (built-in) input of a logger records; the value is that of the logging
    /// mode option chosen.
    /// </summary>
    public enum InternalLoggingType
    {
        Pulse,
        Event,
        OccupancyState,
        OccupancyEvent
    }

    /// <summary>
    /// Loggers with an external input connector. The SDK has no model code for them, so they get
    /// distinct negative values, which no logger reports.
    /// </summary>
    public enum ExternalLoggersTypes : short
    {
        MX2102 = -101,
        MX2104 = -102,
        MX2107 = -103,
        MX2109 = -104,
        MX2111 = -105,
        MX2113 = -106
    }
}
