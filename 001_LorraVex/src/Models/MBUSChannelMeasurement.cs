/*
 * Plain settable model holding one double measurement for a channel, identified by group type,
 * serial number, ordinal and SID.
 */
using System;

namespace LorraVex.Models
{
    public class MBUSChannelMeasurement
    {
        public byte GroupType { get; set; }       
        public uint SerialNumber { get; set; }
        public byte ChannelOrdinal { get; set; }
        public Int16 ChannelSID { get; set; }
        public double ChannelMeasurement { get; set; }
    }
}
