/*
 * Converts an 8-bit battery reading to volts against a 3.3 V reference and maps the voltage
 * linearly onto 0 to 100 percent. Its unsupported conversions throw NotSupportedException.
 */
using System;
using LorraVex.Sensors.Xfers;
using static System.Math;

namespace LorraVex.Common.Sensors.Xfer
{
	class BatteryXfer16 : IBatteryXfer
	{
		const double VrefValue = 3.3;

		const float kBATTERY_FULL_VOLTAGE = 3.00f;
		const float kBATTERY_LOW_VOLTAGE  = 2.20f;
		const float kBATTERY_DEAD_VOLTAGE = 1.80f;
		const float kBATTERY_DELTA_VOLTAGE = 1.20f; //(kBATTERY_FULL_VOLTAGE - kBATTERY_DEAD_VOLTAGE)

		/// <summary>
		/// Largest 8-bit count, 255.
		/// </summary>
		double FullRaw = System.Math.Pow(2.0, 8.0) - 1;

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double DataRawToReal(int raw, params object[] arguments)
		{
			// Raw 255 gives 3.3 V, and raw 170 gives about 2.2 V, at the low-battery threshold.
			return VrefValue / FullRaw * raw;
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public bool IsLowBattery(double real)
		{
			return (real < kBATTERY_LOW_VOLTAGE);
		}

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double Hold(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double KeepAliveDataRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer16>();

		public double GetRealValueAsPercentage(double real)
		{
			double realvalue = real;

			// Crank up the low end, anything less than 1.8 isn't going to be accurate,
			// especially in the conversion to percent.
			realvalue = realvalue > kBATTERY_DEAD_VOLTAGE ? realvalue : kBATTERY_DEAD_VOLTAGE;
			realvalue = realvalue <= kBATTERY_FULL_VOLTAGE ? realvalue : kBATTERY_FULL_VOLTAGE;

			// After clamping to the 1.8 to 3.0 V range, 2.4 V gives (2.4 - 1.8) / 1.2 × 100 = 50,
			// and anything at or below 1.8 V gives 0.
			return ((realvalue - kBATTERY_DEAD_VOLTAGE) / kBATTERY_DELTA_VOLTAGE) * 100.0;
		}
	}
}
