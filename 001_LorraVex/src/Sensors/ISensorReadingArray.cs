using System.Collections.Generic;

namespace LorraVex.Sensors
{
    /// <summary>
    /// The live readings of a device, one per channel, as held by the SensorReadings property.
    /// </summary>
    public interface ISensorReadingArray : IList<ISensorReading>
    {
    }
}
