namespace LorraVex.Common.Enums
{
    /// <summary>
    /// This enum represents different types of listed multiple sensors.
    /// </summary>
    public enum MultipleSensorType
    {
        /// <summary>
        /// None is 0, the default value of this type.
        /// </summary>
        None,
        WaterLevel,
        DissolvedOxygen,
        /// <summary>
        /// PSC, analog and digital TTL sensors of the data assistants. No file gives their values:
        /// the next ones are assigned.
        /// </summary>
        PSC,
        Analog,
        DigitalTTL
    }
}
