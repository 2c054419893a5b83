/*
 * Decodes one event record from a packed, most-significant-bit-first bit stream of logger data
 * into an event object that holds its code, sub code, name, temporal offset, data value and user
 * bytes. ParseHOBOEvent is the entry point and delegates to ParseEventRecord. That method checks a
 * run of all-ones flag bits, reads a 4-bit event code, then walks a layout chosen by that code,
 * reading every field through GetXBits and adding up the bits it consumes. Names come from
 * HOBOEventTable lookups keyed by code, sub code and logger family. GetXBits reports reads past
 * the buffer with ArgumentOutOfRangeException, which the entry point turns into a null result and
 * a cleared valid flag.
 */
#nullable disable

using LorraVex.Utilities;

namespace LorraVex.HOBO
{
    /// <summary>
    /// very basic dissection of a HOBO event
    /// </summary>
    public class HOBOEvent
    {
        private uint EventCode = 0x00;
        /// <summary>
        /// Starts true and is cleared only by a failed parse or by SetIsValid; a later successful
        /// parse does not set it back to true.
        /// </summary>
        private bool m_bIsValid = true;
        private uint EventSubCode = 0x00;
        private string EventName = null;
        /// <summary>
        /// Holds the raw value of the temporal-offset nibbles; nothing here converts it to a time
        /// unit.
        /// </summary>
        private int TemporalOffset = 0;
        private ulong DataValue = 0;
        /// <summary>
        /// Bits consumed by the last parse, flag bits included, which is how far the bit index
        /// moved for this record.
        /// </summary>
        private int EventBitLength = 0;
        private bool m_bIsPhoenix = false;
        private bool m_bIsDataEvent = false;
        /// <summary>
        /// Filled only for note and file-mark state events whose length field is nonzero; otherwise
        /// it keeps its earlier value, which is null on a new instance.
        /// </summary>
        private byte[] m_userData = null;
        private byte Ordinal = 0x0;
        private readonly int m_iFirstChannelBitSize;
        /// <summary>
        /// All-ones flag pattern. It is built from eventFlagSize on the first parse and then kept,
        /// so later parses on the same instance compare against that first width even if
        /// eventFlagSize changes.
        /// </summary>
        private uint m_iEventFlagMask = 0;
        private readonly bool m_bSigned;
        private readonly bool m_bSignatureValid;

        #region Event Size Constants
        /// <summary>
        /// Field widths in bits; ParseEventRecord reads EventCodeSize bits for the event code and
        /// EventSubCodeSize bits for the sub code.
        /// </summary>
        public const int EventCodeSize = 4;
        public const int EventSubCodeSize = 8;
        public const int EventTemporalLength = 4;
        public const int EventDataLength = 4;
        #endregion

        /// <summary>
        /// Changed only through SetIsComplete; parsing never touches it.
        /// </summary>
        private bool m_bIsComplete = false;

        public HOBOEvent() { }

        public HOBOEvent(uint eventCode, uint subCode)
        {
            this.EventCode = eventCode;
            this.EventSubCode = subCode;
        }

        /// <summary>
        /// Copies the parsed values field by field. The user-data array is shared by reference, not
        /// cloned. Ordinal and the completion flag are not copied, so they start at their defaults.
        /// </summary>
        public HOBOEvent(HOBOEvent hoboEvent)
        {
            EventCode = hoboEvent.EventCode;
            EventSubCode = hoboEvent.EventSubCode;
            EventName = hoboEvent.EventName;
            TemporalOffset = hoboEvent.TemporalOffset;
            DataValue = hoboEvent.DataValue;
            EventBitLength = hoboEvent.EventBitLength;
            m_bIsPhoenix = hoboEvent.m_bIsPhoenix;
            m_bIsDataEvent = hoboEvent.m_bIsDataEvent;
            m_userData = hoboEvent.m_userData;
            m_iEventFlagMask = hoboEvent.m_iEventFlagMask;
            m_bIsValid = hoboEvent.m_bIsValid;
        }

        /// <summary>
        /// Returns this same instance, filled in, when the record parses, and null when the flag
        /// bits do not match or a field runs past the end of data.
        /// </summary>
        public HOBOEvent ParseHOBOEvent(byte[] data, int eventFlagSize, int currentBitIndex, int loggerPID = 0)
        {
            try
            {
                return ParseEventRecord(data, eventFlagSize, currentBitIndex, loggerPID);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                // Any field read beyond the buffer, or with a negative width, lands here, so a
                // truncated record gives null instead of an exception.
                m_bIsValid = false;
                return null;
            }
        }

        /// <summary>
        /// Mutates and returns this instance. Fields that a branch does not set, such as DataValue
        /// in the default branch, keep values from any earlier parse on the same object.
        /// </summary>
        private HOBOEvent ParseEventRecord(byte[] data, int eventFlagSize, int currentBitIndex, int loggerPID)
        {
            // Building the mask lazily means a flag width of 0 gives a mask of 0, which is rebuilt
            // on every call.
            if (m_iEventFlagMask == 0)
            {
                m_iEventFlagMask = CreateEventFlag(eventFlagSize);
            }

            // The logger family decides the state-change layout and which table entries the name
            // lookups match.
            bool bIsU = UtilityMethods.IsUSeriesLogger((short)loggerPID);
            bool bIsU90 = UtilityMethods.IsUX90Logger((short)loggerPID);
            bool bIsU120 = UtilityMethods.IsUX120Logger((short)loggerPID);

            int iTotalBitSize = 0;
            uint eventFlag = GetXBits(eventFlagSize, data, currentBitIndex);
            currentBitIndex = currentBitIndex + eventFlagSize;
            iTotalBitSize += eventFlagSize;
            // A mismatch returns null without throwing and leaves the event bit length from any
            // earlier parse unchanged.
            if (eventFlag != m_iEventFlagMask)
            {
                m_bIsValid = false;
                return null;
            }
            uint eventCode = GetXBits(EventCodeSize, data, currentBitIndex);
            uint subCode = 0x00;
            int numSubEvents;

            currentBitIndex = currentBitIndex + EventCodeSize;
            iTotalBitSize += EventCodeSize;

            SetEventCode(eventCode);
            switch (eventCode)
            {
                // Reads nothing after the code, so the recorded length is the flag width plus 4
                // bits.
                case (uint)EventCodes.NullEventCode1:
                    SetEventName(GetEventNameFromList(eventCode, 0, IsUSeriesLogger: bIsU, IsUX90Logger: bIsU90, IsUX120Logger: bIsU120));
                    SetTemporalOffset(0);
                    SetDataValue(0);
                    break;
                case (uint)EventCodes.StateChangeEventCode:
                    numSubEvents = 0x00;
                    // U-series records put a 4-bit count before the sub code; other loggers put
                    // their counts after it.
                    if (bIsU)
                    {
                        numSubEvents = (int)GetXBits(4, data, currentBitIndex);
                        currentBitIndex = currentBitIndex + 4;
                        iTotalBitSize += 4;
                    }

                    subCode = (uint)GetXBits(EventSubCodeSize, data, currentBitIndex);
                    currentBitIndex = currentBitIndex + EventSubCodeSize;
                    iTotalBitSize += EventSubCodeSize;
                    SetSubCode(subCode);
                    SetEventName(GetEventNameFromList(eventCode, subCode, IsUSeriesLogger: bIsU, IsUX90Logger: bIsU90, IsUX120Logger: bIsU120));

                    if (!bIsU)
                    {
                        //temporal offsets on u's only show up on the event 
                        //log portion of the detailed log file
                        numSubEvents = (int)GetXBits(4, data, currentBitIndex);
                        currentBitIndex = currentBitIndex + 4;
                        iTotalBitSize += 4;
                        if (numSubEvents == 0)
                        {
                            SetTemporalOffset(0);
                        }
                        else
                        {
                            // The count is in nibbles, so numSubEvents 3 reads a 12-bit offset.
                            uint tmpOffset = (uint)GetXBits(numSubEvents * 4, data, currentBitIndex);
                            currentBitIndex = currentBitIndex + (numSubEvents * 4);
                            iTotalBitSize += numSubEvents * 4;
                            SetTemporalOffset((int)tmpOffset);
                        }
                    }

                    // Note and file-mark state events carry a byte payload instead of a data
                    // value.
                    if (UtilityMethods.IsEqualsToAny(subCode, (uint)SubEventCodes.StateNote, (uint)SubEventCodes.StartedWithFileMark2))
                    {
                        int iBitLength = 16;
                        // The 16-bit length field is halved to get the byte count. For example, a
                        // field value of 10 reads 5 bytes, which is 40 more bits.
                        uint userDataLen = (uint)GetXBits(iBitLength, data, currentBitIndex) / 2;
                        currentBitIndex = currentBitIndex + iBitLength;
                        iTotalBitSize += iBitLength;
                        if (userDataLen != 0)
                        {
                            m_userData = new byte[userDataLen];
                            for (int i = 0; i < userDataLen; i++)
                            {
                                byte c = (byte)GetXBits(8, data, currentBitIndex);
                                currentBitIndex = currentBitIndex + 8;
                                m_userData[i] = c;
                            }
                            iTotalBitSize += (int)userDataLen * 8;
                        }
                    }
                    else
                    {
                        // U-series records reuse the count read before the sub code; other loggers
                        // read a second count nibble here.
                        int numEventWords = bIsU ? numSubEvents : 0;
                        if (!bIsU)
                        {
                            numEventWords = (int)GetXBits(4, data, currentBitIndex);
                            currentBitIndex = currentBitIndex + 4;
                            iTotalBitSize += 4;
                        }
                        if (numEventWords == 0)
                        {
                            SetDataValue(0);
                        }
                        else
                        {
                            // These sub codes start with an 8-bit ordinal, followed by the value
                            // in the remaining bits.
                            if (UtilityMethods.IsEqualsToAny(subCode, (uint)SubEventCodes.RTCEvent, (uint)SubEventCodes.RTCSyncPt, (uint)SubEventCodes.BinaryChannelCounter))
                            {
                                int numBits = numEventWords * 4;
                                uint ordinal = (uint)GetXBits(8, data, currentBitIndex);
                                // Stored one-based, so a raw 0 becomes 1. A raw 255 becomes 256,
                                // which the name shows in full but the byte cast in SetOrdinal
                                // stores as 0.
                                ordinal++;
                                currentBitIndex = currentBitIndex + 8;
                                iTotalBitSize += 8;
                                // With numEventWords 4 the record has 16 bits: 8 for the ordinal
                                // and 8 for the value. With numEventWords 1 the width is -4,
                                // GetXBits throws, and the parse returns null.
                                uint outValue = (uint)GetXBits(numBits - 8, data, currentBitIndex);
                                currentBitIndex += (numBits - 8);
                                iTotalBitSize += numBits - 8;
                                // The table description is used as a format string, with the
                                // ordinal filling its placeholder.
                                SetEventName(string.Format(GetEventNameFromList(eventCode, subCode), (int)ordinal));
                                SetOrdinal((byte)ordinal);
                                SetDataValue(outValue);
                            }
                            else
                            {
                                // U-series counts include 8 bits that are not read here. For
                                // example, U-series with 3 words reads 4 bits, and other loggers
                                // with 3 words read 12.
                                uint dataLength = bIsU ? (((uint)numEventWords * 4) - 8) : (uint)(numEventWords * 4);
                                var outData = GetXBits((int)dataLength, data, currentBitIndex);
                                currentBitIndex = currentBitIndex + (int)dataLength;
                                iTotalBitSize += (int)dataLength;
                                SetDataValue(outData);
                            }
                        }
                    }
                    SetEventBitLength(iTotalBitSize);
                    break;
                // Every other code is followed only by a nibble count and then the temporal
                // offset; no data value is read.
                default:
                    SetEventName(GetEventNameFromList(eventCode, 0, IsUSeriesLogger: bIsU, IsUX90Logger: bIsU90, IsUX120Logger: bIsU120));
                    // For example, a count of 2 reads an 8-bit offset, so the total is flag width
                    // + 4 + 4 + 8 bits.
                    int temporal_length = (int)GetXBits(4, data, currentBitIndex);
                    if (temporal_length == 0)
                    {
                        SetTemporalOffset(0);
                        currentBitIndex = currentBitIndex + 4;
                        iTotalBitSize += 4;
                    }
                    else
                    {
                        currentBitIndex = currentBitIndex + 4;
                        iTotalBitSize += 4;
                        uint temporalOffset = (uint)GetXBits(temporal_length * 4, data, currentBitIndex);
                        currentBitIndex = currentBitIndex + temporal_length * 4;
                        iTotalBitSize += temporal_length * 4;
                        SetTemporalOffset((int)temporalOffset);
                    }
                    break;
            }
            // For state changes this writes the same total already stored inside that branch.
            SetEventBitLength(iTotalBitSize);
            return this;
        }

        /* GETTERS AND SETTERS */

        public byte[] GetUserData()
        {
            // Returns the internal array, so a caller's changes show in this event and in any copy
            // made from it.
            return m_userData;
        }

        private void SetEventCode(uint eventCode)
        {
            this.EventCode = eventCode;
        }

        public uint GetEventCode()
        {
            return EventCode;
        }

        private void SetSubCode(uint subCode)
        {
            this.EventSubCode = subCode;
        }

        public uint GetSubCode()
        {
            return EventSubCode;
        }

        private void SetTemporalOffset(int temporalOffset)
        {
            this.TemporalOffset = temporalOffset;
        }

        public int GetTemporalOffset()
        {
            return TemporalOffset;
        }

        private void SetDataValue(ulong dataValue)
        {
            this.DataValue = dataValue;
        }

        public ulong GetDataValue()
        {
            return DataValue;
        }

        private void SetEventName(string name)
        {
            EventName = name;
        }

        public string GetEventName()
        {
            return EventName;
        }

        private void SetOrdinal(byte ordinal)
        {
            this.Ordinal = ordinal;
        }

        public byte GetOrdinal()
        {
            return Ordinal;
        }

        private void SetEventBitLength(int bitSize)
        {
            EventBitLength = bitSize;
        }

        public int GetEventBitLength()
        {
            return EventBitLength;
        }

        public void SetIsValid(bool valid)
        {
            m_bIsValid = valid;
        }

        public bool IsValid()
        {
            return m_bIsValid;
        }

        public void SetIsComplete(bool complete)
        {
            m_bIsComplete = complete;
        }

        public bool isComplete()
        {
            return m_bIsComplete;
        }

        public void SetIsDataEvent(bool dataEvent)
        {
            m_bIsDataEvent = dataEvent;
        }

        public bool isDataEvent()
        {
            return m_bIsDataEvent;
        }

        /// <summary>
        /// retrieves the event description from the dictionary
        /// </summary>
        /// <param name="eventCode">Main event code</param>
        /// <param name="eventSubCode">sub code based on our events from the hobo v4</param>
        /// <returns></returns>
        private string GetEventNameFromList(uint eventCode, uint eventSubCode, bool IsUSeriesLogger = false, bool IsUX90Logger = false, bool IsUX120Logger = false)
        {
            var eventInfo = HOBOEventTable.FindEventInfo(eventCode, eventSubCode, IsUSeriesLogger, IsUX90Logger, IsUX120Logger);
            // An unknown code or sub code gives an empty name, not null.
            return eventInfo != null ? eventInfo.GetEventDescription() : "";
        }

        /// <summary>
        /// Reads bitCount bits from the data stream, starting at bitIndex counted from the
        /// most significant bit of the first byte.
        /// </summary>
        /// <param name="bitCount">The number of bits to retain</param>
        /// <param name="data">the data stream</param>
        /// <param name="bitIndex">The offset by bit where parsing should begin</param>
        /// <returns>uint, where the length of bits = bitCount</returns>
        private uint GetXBits(int bitCount, byte[] data, int bitIndex)
        {
            // Widths above 32 are accepted, but the uint return keeps only the low 32 bits.
            if (bitCount < 0 || bitCount > 64)
            {
                throw new System.ArgumentOutOfRangeException(nameof(bitCount));
            }
            if (bitIndex < 0)
            {
                throw new System.ArgumentOutOfRangeException(nameof(bitIndex));
            }

            // Keeps only bitCount low bits after the shift. For example, bitCount 8 gives 0xFF.
            ulong mask = ((ulong)1 << bitCount) - 1;
            // Bytes spanned by the field. Example: bitIndex 4, bitCount 4 gives (4+4+7)/8 = 1 byte.
            int numBytes = ((bitIndex % 8) + bitCount + 7) / 8;
            int startIndex = bitIndex / 8;
            // Fails when the last byte the field needs lies past the end of data.
            if (startIndex + numBytes > data.Length)
            {
                throw new System.ArgumentOutOfRangeException(nameof(bitIndex));
            }
            // Right shift that drops the bits after the field in the last byte read. With bitIndex
            // 4, bitCount 4 and 1 byte, the offset is 8-8 = 0.
            int bitOffset = numBytes * 8 - ((bitIndex % 8) + bitCount);
            ulong multiplier = 1;
            ulong result = 0;

            // Builds a big-endian number from the spanned bytes, last byte lowest. For example,
            // bytes 0xAB, 0xCD with bitIndex 4 and bitCount 8 span 2 bytes, giving 0xABCD.
            for (int i = startIndex + numBytes - 1; i >= startIndex; i--)
            {
                result += (ulong)data[i] * multiplier;
                multiplier = multiplier * 256;
            }

            // Continuing that example, bitOffset is 16 - 12 = 4, so 0xABCD shifts to 0xABC and
            // masks to 0xBC.
            result >>= bitOffset;
            result &= mask;

            return (uint)result;
        }

        /// <summary>
        /// 2^bitSize - 1
        /// </summary>
        /// <param name="bitSize">number of flag bits, at most 32</param>
        private static uint CreateEventFlag(int bitSize)
        {
            // For example, bitSize 4 gives 16 - 1 = 15, binary 1111.
            return (uint)IntPower(2, bitSize) - 1;
        }

        /// <summary>
        /// Integer power by repeated multiplication; a power of 0 or less returns 1.
        /// </summary>
        private static int IntPower(int value, int power)
        {
            int result = 1;

            for (; power > 0; power--)
            {
                result *= value;
            }

            return result;
        }
    }
}
