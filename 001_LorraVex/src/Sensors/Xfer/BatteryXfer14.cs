using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	/// <summary>
	/// Unlike its base, this reading is proportional to raw: raw 254 gives about 3.60 V. The
	/// percentage and low-battery logic are inherited.
	/// </summary>
	class BatteryXfer14 : BatteryXfer12
	{
		/*
		//Units = "V"
		//RealHigh = 3.6
		//RealLow = 3.1
		//RawHigh = 255
		//RawLow = 0
		//AlarmLow = 3.2
		//AlarmHigh [Max Value] = 3.6
		*/

		#region IXfer Members

		public override double DataRawToReal(int raw, params object[] arguments)
		{
			return 0.014141176 * (raw + 0.5);
		}

		#endregion

		public static new IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer14>(""); } }
	}
}
