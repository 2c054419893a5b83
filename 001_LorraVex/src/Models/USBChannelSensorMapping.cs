/*
 * Plain settable model that links a SensorType to an integer offset, order and sensor ordinal.
 */
using LorraVex.Sensors;

namespace LorraVex.Models
{
    public class USBChannelSensorMapping
    {
        public SensorType SensorType { get; set; }

        public int Offset { get; set; }

        public int Order { get; set; }
        public int SensorOrdinal { get; set; }
    }
}
