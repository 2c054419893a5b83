/*
 * Event reading for a user action that adds an email address, an event type and a
 * latitude/longitude pair to the base event fields, and clones itself as the same type.
 */
using System;

namespace LorraVex.HOBO
{
    public class CXUserEventReading : EventReading, IUserEventReading
    {
        /// <summary>
        /// The base gets a null channel and channel number 0, so these readings are never tied to a
        /// channel.
        /// </summary>
        public CXUserEventReading(DateTime time, double value, string stringValue, uint eventCode, uint subCode, string emailAddress, CXUserEventType eventType, double latitude, double longitude) : base(time, value, stringValue, eventCode, subCode, null, 0)
        {
            EmailAddress = emailAddress;
            EventType = eventType;
            Latitude = latitude;
            Longitude = longitude;
        }

        public string EmailAddress { get; private set; }

        public CXUserEventType EventType { get; private set; }

        public double Latitude { get; private set; }

        public double Longitude { get; private set; }

        public override object Clone()
        {
            return new CXUserEventReading(Time, Value, StringValue, EventCode, SubCode, EmailAddress, EventType, Latitude, Longitude);
        }
    }
}
