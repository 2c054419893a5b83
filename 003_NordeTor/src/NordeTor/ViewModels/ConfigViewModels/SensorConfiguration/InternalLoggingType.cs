using LorraVex.Abstractions.Sensors;

namespace NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration
{
    /// <summary>
    /// What an internal (built-in) input of a logger records; the value is that of the logging
    /// mode option chosen, which the port also saves as its channel type, so pulse and event are
    /// the UX90 channel types' values. No file gives the occupancy ones: the next free values
    /// after the channel types are assigned.
    /// </summary>
    public enum InternalLoggingType
    {
        Pulse = UX90ChannelType.Pulse,
        Event = UX90ChannelType.Event,
        OccupancyState = 17,
        OccupancyEvent = 18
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
