using LorraVex.Common;

namespace LorraVex.Devices.Calibration.WaterDepth
{
    /// <summary>
    /// Header tags rewritten in a data file after a reference water level calibration.
    /// </summary>
    internal enum TAGS
    {
        REFERENCE_WATER_LEVEL = Definitions.kTAG_REF_WATER_LEVEL,
        REFERENCE_TIME = Definitions.kTAG_REF_WATER_LEVEL_TIME,
        REF_WATER_LEVEL_UNITS = Definitions.kTAG_REF_WATER_LEVEL_UNITS,
        WATER_DENSITY = Definitions.kTAG_WATER_DENSITY,
        WATER_DENSITY_UNITS = Definitions.kTAG_WATER_DENSITY_UNITS,

        /// <summary>
        /// The water level calculated at the start of logging.
        /// </summary>
        WATERLVLATSTART = Definitions.kTAG_CALC_WATER_LEVEL,

        /// <summary>
        /// High and low alarm limits of the water depth channel.
        /// </summary>
        ALARM_MAX_RANGE_FLOAT = Definitions.kTAG_ALARM_HIGH_DISPLAY,
        ALARM_MIN_RANGE_FLOAT = Definitions.kTAG_ALARM_LOW_DISPLAY
    }
}
