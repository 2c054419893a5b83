/*
 * Walks the run of bit-packed HOBO events that opens a data block and pulls block settings out of
 * them, starting at a byte offset in a raw buffer. The constructor runs the parse at once. Each
 * event is decoded by HOBOEvent.ParseHOBOEvent at a bit position, and that position then moves
 * forward by the event's bit length. Recognised subcodes fill the fields behind the getters and a
 * shared PHCalibration object. The walk stops after the event with code 0x0E and subcode 0x13, and
 * the bit where that event ends is where sample data starts.
 */
using LorraVex.Utilities;
using System.Collections.Generic;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using Buffer = LorraVex.Devices.Properties.Buffer;

namespace LorraVex.HOBO
{
	public class BlockEventHeader
	{		
		/// <summary>
		/// Holds the decoded events in buffer order, including the closing one; after a failed
		/// parse it keeps the events read before the failure.
		/// </summary>
		public List<HOBOEvent> ContainedEventList;
		/// <summary>
		/// A bit offset from the start of the whole buffer, not from the block; it stays 0 unless
		/// the walk reaches the closing event.
		/// </summary>
		int BlockStartDataBit;
		int BlockEndDataByte;
		int BlockStartIndex;
		private int PhysicalBlockNumber;
		int BlockCount;
		long TimeOffset;
		long BurstSampleCorrection;
		long ButtonStartOffset;
		int SampleInterval;
		bool m_isValid;
		bool m_usesCXStyleEvents;
		object Calibration;

		public BlockEventHeader (byte[] data, int startIndex, int eventFlagSize, int blockNumber, bool loggerUsesCXStyleEvent,int loggerPid = 0)
		{
			m_isValid = false;
			m_usesCXStyleEvents = loggerUsesCXStyleEvent;
			ContainedEventList = new List<HOBOEvent> ();
			this.BlockStartIndex = startIndex;
			// Fixed at 4096 bytes past the start and never checked against the events, so a block
			// at byte 8192 gives 12288.
			this.BlockEndDataByte = (startIndex + 4096);
			PhysicalBlockNumber = blockNumber;
			// Parsing runs inside the constructor, so callers must check isValid before trusting
			// any getter.
			ParseBlockEventHeader (data, startIndex, eventFlagSize, loggerPid);
		}

		public bool isValid()
		{
			return m_isValid;
		}

		public int GetBlockCount()
		{
			return BlockCount;
		}

		public int GetStartOfDataBit ()
		{
			return BlockStartDataBit;
		}

		public int GetEndOfDataByte ()
		{
			return BlockEndDataByte;
		}

		public long GetTimeOffset()
		{
			return TimeOffset;
		}

		public long GetBurstSampleCorrection()
		{
			return BurstSampleCorrection;
		}

		public long GetButtonStartOffset()
		{
			return ButtonStartOffset;
		}

		public int GetSampleInterval()
		{
			return SampleInterval;
		}

		public object GetCalibration()
		{
			return Calibration;
		}

		void ParseBlockEventHeader (byte [] data, int startIndex, int eventFlagSize, int loggerPid = 0)
		{
			// Events are bit-packed, so the byte index becomes a bit index: byte 16 is bit 128.
			int startBitIndex = startIndex * 8;
			long sampleCount = 0;

			m_isValid = false;
			while (true) {
				var e = new HOBOEvent ().ParseHOBOEvent (data, eventFlagSize, startBitIndex, loggerPid);
				// A null or invalid event ends the walk with the header invalid, and fields set by
				// earlier events keep their values.
				if (e == null || !e.IsValid ()) {
					this.m_isValid = false;
					return;
				}

				// The position moves forward before the subcode is handled, so the next pass reads
				// from just after this event.
				startBitIndex += e.GetEventBitLength ();
				ContainedEventList.Add (e);

				if (e.GetSubCode () == 0x11) {
					BlockCount = (int)e.GetDataValue ();
				} else if (e.GetSubCode () == 0x01) {
					// CX-style loggers carry the offset in the event's data value; other loggers
					// use its temporal offset.
					if (m_usesCXStyleEvents) {
						TimeOffset = (long)e.GetDataValue ();
					}
					else	{
						TimeOffset = e.GetTemporalOffset();
					}
				}
				else if (e.GetSubCode () == 0x25) {
					BurstSampleCorrection = (long)e.GetDataValue ();
				}
				else if (e.GetSubCode () == 0x24) {
					ButtonStartOffset = (long)e.GetDataValue ();
				}
				else if (e.GetSubCode () == 0x10) {
					// Only the low 16 bits are kept, so 0x0001003C gives 60.
					SampleInterval = (int)e.GetDataValue () & 0xffff;
				}
				else if (e.GetSubCode () == 0x4A) { //PH Calibration Date
					// The three calibration subcodes share one PHCalibration, created by whichever
					// of them arrives first.
					if (Calibration == null) 
					{
						Calibration = new PHCalibration ();
					}

					// Starts a fresh empty Buffers list, so only 0x4B buffers decoded after this
					// event stay in it.
					List<IBuffer> buffer = new List<IBuffer>();
					(Calibration as PHCalibration).Date = (int)e.GetDataValue();
					(Calibration as PHCalibration).Buffers = buffer;

				}
				else if (e.GetSubCode () == 0x33) { //Tx Calibration Info
					if (Calibration == null) {
						Calibration = new PHCalibration ();
					}										
					// The low 16 bits are a signed value divided by -1000, and the next 16 bits an
					// unsigned value divided by 10000, so 0x2710FC18 gives offset 1.0 and slope
					// 1.0.
					double offset = (short)((e.GetDataValue() & 0xFFFF)) / -1000.0;
					double slope = (int)((e.GetDataValue() >> 16) & 0xFFFF) /10000.0;

					(Calibration as PHCalibration).Slope = slope;
					(Calibration as PHCalibration).Offset = offset;
				}
				else if (e.GetSubCode () == 0x4B) { //Buffer Calibration Info
					if (Calibration == null) {
						Calibration = new PHCalibration ();
					}	

					List<IBuffer> buffers = (Calibration as PHCalibration).Buffers;

					// Bits 15 to 31 hold the millivolt field: bit 16 of the field is the sign and
					// its low 16 bits are hundredths, so a field of 0x104D2 gives -12.34.
					uint MV_Value = (uint)(((uint)e.GetDataValue() & 0xFFFF8000) >> 15);
					uint MV_Sign = (MV_Value & 0x10000) >> 16;
					uint MV_Number = MV_Value & 0xFFFF;
					double MV = (MV_Sign == 1) ? (((double)MV_Number / 100.0) * -1.0) : ((double)(MV_Number / 100.0));

					// Bits 0 to 14 hold the temperature field: bit 14 is the sign and bits 0 to 13
					// are hundredths, so 0x49C4 gives -25.00.
					uint Temp_Value = (uint)(e.GetDataValue() & 0x7FFF);
					uint Temp_Sign = (Temp_Value & 0x4000) >> 14;
					uint Temp_Number = Temp_Value & 0x3FFF;
					double Temp = (Temp_Sign == 1) ? (((double)Temp_Number / 100.0) * -1.0) : ((double)(Temp_Number / 100.0));

					var phbuffer = LoggerUtilities.BufferpH (MV, Temp);

					Buffer b = new Buffer ();
					b.SolutionBuffer = LoggerUtilities.BufferTypeForPH (phbuffer);
					b.Temp = (float)Temp;
					b.MV = (float)MV;
					b.pH = (float)phbuffer;
					// A buffer is marked enabled only when BufferpH returns a non-zero pH.
					b.IsEnabled = phbuffer == 0 ? false : true;
					buffers.Add (b);

					(Calibration as PHCalibration).Buffers = buffers;

				}
				else {
					sampleCount += e.GetTemporalOffset ();
				}
				var eventCode = e.GetEventCode ();
				var subCode = e.GetSubCode ();
				// The loop leaves here only after the closing event has been added and handled;
				// the only other way out is a failed event.
				if (eventCode == 0x0E && subCode == 0x13) {
					break;
				}
			}

			// Reached only through the closing event, so the data start is recorded only for a
			// valid header.
			this.m_isValid = true;
			BlockStartDataBit = startBitIndex;
		}
	}
}
