namespace LorraVex.Sensors
{
    /// <summary>
    /// Sensor ids (SID) of the sensors that callers name; each value is the type code in the
    /// sensor class name, e.g. LightSensor30 is 0x30 = 48.
    /// </summary>
    public static class SensorId
    {
        public const byte SENID_DIFF_PRESSURE_42 = 0x2A;

        /// <summary>
        /// The pressure channel of a water level logger, whose alarm limits are kept with the
        /// reference water level; the same sensor as SENID_DIFF_PRESSURE_42.
        /// </summary>
        public const byte ExtPress = SENID_DIFF_PRESSURE_42;

        public const byte Pa = 0x2B;
        public const byte WaterLevelDepth = 0x2E;
        public const byte SENID_LIGHT_48 = 0x30;
        public const byte SENID_MILLIVOLT_63 = 0x3F;
    }

    /// <summary>
    /// Sensor ids (SID) passed to the base constructor, named after the sensor classes.
    /// </summary>
    public static class SENSOR_SID
    {
        public const byte CO2Sensor28 = 0x28;
        public const byte ConductivitySensor51 = 0x51;
    }
}
