/*
 * Plain settable model that ties a sensor name to a ushort SID, with configurable and logging
 * flags, an order and a derived flag.
 */
using LorraVex.Sensors;
using System.Collections.Generic;

namespace LorraVex.Models
{
    public class ChannelSensorNameMapping
    {
        public string SensorName { get; set; } = string.Empty;
        public ushort SID { get; set; } = 0;
        public bool IsConfigurable { get; set; } = true;
        public bool IsLoggingEnabled { get; set; } = true;
        public int Order { get; set; } = -1;

        /// <summary>
        /// Has no initializer, so it stays null until assigned, unlike the other properties.
        /// </summary>
        public List<string> DependsOn { get; set; }

        public bool IsDerived { get; set; }
    }
}
