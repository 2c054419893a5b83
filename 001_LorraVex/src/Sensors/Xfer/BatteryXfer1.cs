/*
 * Battery transfer for a voltage sent as the bit pattern of a float packed into an int.
 * DataRawToReal reinterprets those four bytes, StatsRawToReal returns the same value, and
 * IsLowBattery reports anything under 6.2. The percentage, reverse, advanced, hold and keep-alive
 * methods throw NotImplementedException, and Shared resolves an instance through NorsaFen.Current.
 */
using System;
using System.Text;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	class BatteryXfer1 : IBatteryXfer
	{
		// battery voltage constants
		const float kBATTERY_LOW_VOLTAGE = 6.2f;
		const float kBATTERY_LOW_PERCENTAGE = 15.0f;

		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double DataRawToReal(int raw, params object[] arguments)
		{
			// GetBytes and ToSingle use the same byte order, so the bits carry over unchanged; for
			// example, raw 0x40C00000 gives 6.0, which IsLowBattery reports as low.
			return BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			return DataRawToReal(raw, arguments);
		}

		#endregion

		#region IBatteryXfer Members

		public double GetRealValueAsPercentage(double real)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// This compares against a voltage threshold, as DataRawToReal returns volts.
		/// </summary>
		public bool IsLowBattery(double real)
		{
			return real < kBATTERY_LOW_VOLTAGE;
		}

		public double Hold(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double KeepAliveDataRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		#endregion
		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer1>(""); } }
	}
}
