using LorraVex.Sensors;
using System;
using System.Collections.Generic;

namespace LorraVex.Utilities
{
    /// <summary>
    /// Helpers for loggers whose channels come from their dynamic sensor mapping.
    /// </summary>
    public static class DynamicSensorUtility
    {
        /// <summary>
        /// The scaling range of each sensor of the model's dynamic sensor mapping, keyed by sensor
        /// id: the index of its first sensor range in the unit system asked for, or 0 when it has
        /// none.
        /// </summary>
        public static Dictionary<short, int> ScalingRange(short modelNumber, bool isUSUnits)
        {
            var scalingRanges = new Dictionary<short, int>();
            var mappings = new JsonPropertyParser(NorsaFen.Current.Logger).ParseDynamicSensorMappingJsonFile(modelNumber.ToString());
            foreach (var mapping in mappings)
            {
                var sensorSpec = SensorTable.Instance[(modelNumber, mapping.SensorName)].SensorSpec;
                var index = sensorSpec?.SensorRanges == null ? -1 : Array.FindIndex(sensorSpec.SensorRanges, r => r.IsUSUnits == isUSUnits);
                scalingRanges[(short)mapping.SID] = Math.Max(index, 0);
            }
            return scalingRanges;
        }
    }
}
