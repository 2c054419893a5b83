using LorraVex.Common;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Sensor ids (SID) of the sensors that callers name; the values are the kSENSOR_*_SID
    /// constants of Definitions, e.g. LightSensor30 is 0x30 = 48.
    /// </summary>
    public static class SensorId
    {
        public const byte SENID_DIFF_PRESSURE_42 = Definitions.kSENSOR_DIFF_PRESSURE_SID;

        /// <summary>
        /// The pressure channel of a water level logger, whose alarm limits are kept with the
        /// reference water level; the same sensor as SENID_DIFF_PRESSURE_42.
        /// </summary>
        public const byte ExtPress = Definitions.kSENSOR_DIFF_PRESSURE_SID;

        public const byte Pa = Definitions.kSENSOR_ABS_PRESSURE_SID;
        public const byte WaterLevelDepth = Definitions.kSENSOR_WATER_DEPTH_SID;
        public const byte SENID_LIGHT_48 = Definitions.kSENSOR_AMBIENT_LIGHT_SID;
        public const byte SENID_MILLIVOLT_63 = Definitions.kSENSOR_MV_SID;

        // No file gives the ids below: distinct values, free among the kSENSOR_*_SID constants,
        // are assigned.

        /// <summary>
        /// The velocity channel (inches) of an MX2001, converted through Hold.
        /// </summary>
        public const byte VelocityInches = 240;

        /// <summary>
        /// The continuous soil water depth channel, derived from ConSoilWaterPress.
        /// </summary>
        public const byte ConSoilWaterDepth = 241;

        public const byte ConSoilWaterPress = 242;
    }

    /// <summary>
    /// Sensor ids (SID) passed to the base constructor, named after the sensor classes.
    /// </summary>
    public static class SENSOR_SID
    {
        public const byte CO2Sensor28 = Definitions.kSENSOR_CO2_SID;
        public const byte ConductivitySensor51 = Definitions.kSENSOR_MX_CONDUCTIVITY_SID;
    }
}
