/*
 * Holds an immutable snapshot of one sensor reading, together with the channel, name, type,
 * ordinal, display pattern and units needed to show it. Every field is readonly and is set once by
 * the constructor.
 */
namespace LorraVex.Sensors
{
    public class RealtimeSensorData
    {
        public readonly string ChannelName;
        public readonly string SensorName;
        public readonly SensorType SensorType;
        /// <summary>
        /// This is a signed byte, so ordinals range from -128 to 127.
        /// </summary>
        public readonly sbyte Ordinal;
        public readonly double SensorValue;
        public readonly string DisplayPattern;
        public readonly string Units;

        public RealtimeSensorData(string channelName, string sensorName, SensorType sensorType, sbyte ordinal,
                                  double sensorValue, string displayPattern, string Units)
        {
            ChannelName = channelName;
            SensorName = sensorName;
            SensorType = sensorType;
            Ordinal = ordinal;
            SensorValue = sensorValue;
            DisplayPattern = displayPattern;
            this.Units = Units;
        }
    }
}
