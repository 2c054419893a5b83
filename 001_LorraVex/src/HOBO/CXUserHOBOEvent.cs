/*
 * Packs and unpacks one user event payload: a zero-terminated UTF-8 email address, then one
 * event-type byte, then three 8-byte doubles holding the event time, latitude and longitude.
 * DecodeData reads the bytes from GetUserData into the properties. EncodeData writes the
 * properties back in the same order, reversing the bytes of each double. On decode the time double
 * is cast to UInt32 before conversion, which drops any fractional part.
 */
using LorraVex.Utilities;

namespace LorraVex.HOBO
{
    public class CXUserHOBOEvent : HOBOEvent
    {
        public string EmailAddress { get; set; }

        public CXUserEventType EventType { get; set; }

        public DateTime EventTime { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public CXUserHOBOEvent() : base(0x0e, 238u) { }

        public CXUserHOBOEvent(HOBOEvent hoboEvent) : base(hoboEvent) { }

        public void DecodeData()
        {
            var tmpData = GetUserData();

            EmailAddress = UtilityMethods.ConvertBytesToString(tmpData.TakeWhile((byteData) => byteData != 0).ToArray(), System.Text.Encoding.UTF8);
            int i = EmailAddress.Length + 1;
            EventType = (CXUserEventType)tmpData[i];
            i++;
            EventTime = UtilityMethods.DateForIntervalSinceIOSReference((UInt32)UtilityMethods.ConvertBytesToDouble(tmpData, i));
            i += 8;
            Latitude = UtilityMethods.ConvertBytesToDouble(tmpData, i);
            i += 8;
            Longitude = UtilityMethods.ConvertBytesToDouble(tmpData, i);
        }


        public byte[] EncodeData()
        {
            var byteList = new List<byte>();
            byteList.AddRange(System.Text.Encoding.UTF8.GetBytes(EmailAddress));
            byteList.Add((byte)0);
            byteList.Add((byte)EventType);
            byteList.AddRange(Enumerable.Reverse(UtilityMethods.ConvertDoubleToBytes(UtilityMethods.secondsSinceIOSReference(EventTime))));
            byteList.AddRange(Enumerable.Reverse(UtilityMethods.ConvertDoubleToBytes(Latitude)));
            byteList.AddRange(Enumerable.Reverse(UtilityMethods.ConvertDoubleToBytes(Longitude)));

            return byteList.ToArray();
        }
    }
}
