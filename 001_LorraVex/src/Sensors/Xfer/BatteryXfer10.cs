using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	/// <summary>
	/// The percentage is piecewise linear across four 25% tiers, but the full cut-off in the code
	/// is 3.5 V rather than kBATTERY_FULL_VOLTAGE.
	/// </summary>
	class BatteryXfer10 : IBatteryXfer
	{
		//100% = 3.6 -> 3.5
		//75% = 3.5 -> 3.2
		//50% = 3.2 -> 3.0
		//25% = 3.0 -> 2.95
		//0% = 2.95 -> 2.9

		// battery voltage constants
		const float k100_BATTERY_VOLTAGE = 3.5f;
		const float k75_BATTERY_VOLTAGE = 3.2f;
		const float k50_BATTERY_VOLTAGE = 3.0f;
		const float k25_BATTERY_VOLTAGE = 2.95f;
		const float kBATTERY_FULL_VOLTAGE = 3.6f;
		const float kBATTERY_LOW_VOLTAGE = 3.1f;
		const float kBATTERY_DEAD_VOLTAGE = 2.9f;

		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double DataRawToReal(int raw, params object[] arguments)
		{
			// At 70.83 counts per volt, raw 248 gives about 3.50 V.
			return raw / 70.83;
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region IBatteryXfer Members

		public double GetRealValueAsPercentage(double real)
		{
			/*voltage at this point may be up to 4.2v or as low as 0v. Normal operation should be between 2.95 and 3.6v.

			//Units = %
			//RealHigh = 100
			//RealLow = 0
			//RawHigh = 3.6 - other info says Bat. Full = 3.5f
			//RawLow = 2.95 - other info says Bat. Low = 3.1f
			//AlarmLow = 25
			//AlarmHigh = 75
			First we determine which tier we're on (full, 3/4, 1/2, 1/4, dead), then we use simple interpolation (due to nonlinear between tiers) to determine the actual percentage for that tier and multiply by 25% to get the percentage for the whole tier.*/

			double v = real;

			// Above full voltage, return 100%
			if (v > 3.5f)
			{
				return 100.0;
			}

			// At or below dead voltage, return 0%
			if (v <= kBATTERY_DEAD_VOLTAGE)
			{
				return 0.0;
			}

			double resultBatteryPercentage;

			//we determine which tier the voltage is in and we calculate the percentage.

			double lowerToUpperRange;
			double diffToLowerBound;
			double lowerTierVolt;

			// Example: 3.35 V falls in the top tier, giving 0.15 / 0.3 × 25 + 75 = 87.5%.
			if (v >= k75_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = 3.5f - 3.2f;

				diffToLowerBound = v - 3.2f;

				lowerTierVolt = 75;
			}
			else if (v >= k50_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = 3.2f - 3.0f;

				diffToLowerBound = v - 3.0f;

				lowerTierVolt = 50;
			}
			else if (v >= k25_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = 3.0f - 2.95f;

				diffToLowerBound = v - 2.95f;

				lowerTierVolt = 25;
			}
			else
			{
				// The bottom tier is only 0.05 V wide, so small voltage changes move the
				// percentage fast.
				lowerToUpperRange = 2.95f - kBATTERY_DEAD_VOLTAGE;

				diffToLowerBound = v - kBATTERY_DEAD_VOLTAGE;

				lowerTierVolt = 0;
			}

			resultBatteryPercentage = (diffToLowerBound / lowerToUpperRange * 25) + lowerTierVolt;

			return resultBatteryPercentage;
		}

		public double Hold(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public bool IsLowBattery(double real)
		{
			return real < kBATTERY_LOW_VOLTAGE;
		}

		public double KeepAliveDataRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		#endregion

		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer10>(""); } }
	}
}
