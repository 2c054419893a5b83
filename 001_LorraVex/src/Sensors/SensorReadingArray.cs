/*
 * Lists of ISensorReading exposed through ISensorReadingArray, adding no members.
 */
using System.Collections.Generic;

namespace LorraVex.Sensors
{
    public class SensorReadingArray : List<ISensorReading>,ISensorReadingArray
    {
    }
}
