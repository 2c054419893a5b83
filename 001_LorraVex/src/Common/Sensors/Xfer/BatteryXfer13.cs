/*
 * Converts a raw battery reading to volts and grades a voltage into a percentage and a low-battery
 * flag. Its other conversions throw NotSupportedException.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer
{
	class BatteryXfer13 : IBatteryXfer
	{
		/// <summary>
		/// These are the voltages at each 25% step of the charge curve, and between steps the
		/// percentage is interpolated linearly.
		/// </summary>
		const float k100_BATTERY_VOLTAGE  = 3.00f;
		const float k75_BATTERY_VOLTAGE   = 2.85f;
		const float k50_BATTERY_VOLTAGE   = 2.80f;
		const float k25_BATTERY_VOLTAGE   = 2.75f;

		/// <summary>
		/// The low-battery threshold equals the 75% point, so any reading that grades below 75% is
		/// flagged.
		/// </summary>
		const float kBATTERY_LOW_VOLTAGE  = 2.85f;
		const float kBATTERY_DEAD_VOLTAGE = 2.70f;

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double DataRawToReal(int raw, params object[] arguments)
		{
			// The result is the reciprocal of the raw count, so a higher raw means a lower
			// voltage: raw 139 gives 419.84 / 139.5, about 3.01 V.
			return 419.84 / (raw + 0.5);
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double GetRealValueAsPercentage(double real)
		{
			double realvalue = real;

			if (realvalue > k100_BATTERY_VOLTAGE)
				return 100.0;

			if (realvalue <= kBATTERY_DEAD_VOLTAGE)
				return 0.0;

			double perc_range, real_in_range;
			double perc_min;

			if (realvalue >= k75_BATTERY_VOLTAGE) {
				perc_range   = k100_BATTERY_VOLTAGE - k75_BATTERY_VOLTAGE;
				real_in_range= realvalue - k75_BATTERY_VOLTAGE;
				perc_min     = 75.0;
			}
			else if (realvalue >= k50_BATTERY_VOLTAGE) {
				perc_range   = k75_BATTERY_VOLTAGE - k50_BATTERY_VOLTAGE;
				real_in_range= realvalue - k50_BATTERY_VOLTAGE;
				perc_min     = 50.0;
			}
			else if (realvalue >= k25_BATTERY_VOLTAGE) {
				perc_range   = k50_BATTERY_VOLTAGE - k25_BATTERY_VOLTAGE;
				real_in_range= realvalue - k25_BATTERY_VOLTAGE;
				perc_min     = 25.0;
			}
			else {
				perc_range   = k25_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE;
				real_in_range= realvalue - kBATTERY_DEAD_VOLTAGE;
				perc_min     = 0.0;
			}

			// Each band spans 25 points: 2.825 V falls in the 2.80 to 2.85 band and gives 0.025 /
			// 0.05 × 25 + 50 = 62.5.
			return ((real_in_range / perc_range) * 25.0) + perc_min;
		}

		public double Hold(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public bool IsLowBattery(double real)
		{
			return (real < kBATTERY_LOW_VOLTAGE);
		}

		public double KeepAliveDataRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			throw new NotSupportedException();
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<BatteryXfer13>();
	}
}
