/*
 * Timed reading for a logged event, holding a text value, an event code and sub-code, and an
 * optional channel link with its number. Clone builds a new EventReading but passes the same
 * channel reference, so a copy and its source share one channel object.
 */
using System;
using LorraVex.Sensors;

namespace LorraVex.HOBO
{
    public class EventReading : Reading, IEventReading
    {
        /// <summary>
        /// The channel number defaults to 0; the associated channel may be null (left out), as user
        /// events pass it.
        /// </summary>
        public EventReading(DateTime time, double value, string stringValue, uint eventCode, uint subCode, IChannel associatedChannel = null, int channel = 0) : base(time, value)
        {
            StringValue = stringValue;
            EventCode = eventCode;
            SubCode = subCode;
            AssociatedChannel = associatedChannel;
            ChannelNum = channel;
        }

        /// <summary>
        /// Null when the caller leaves it out, so code reading it must check first.
        /// </summary>
        public IChannel AssociatedChannel { get; private set; }

        public string StringValue { get; internal set; }

        public uint EventCode { get; private set; }

        public uint SubCode { get; private set; }

        public int ChannelNum { get; private set; }

        public override object Clone()
        {
            return new EventReading(Time, Value, StringValue, EventCode, SubCode, AssociatedChannel, ChannelNum);
        }

    }
}
