using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	/// <summary>
	/// Tiers are 1.8, 2.2, 2.45, 2.65 and 2.9 V, and anything above 2.9 V reads as 100%.
	/// </summary>
	class BatteryXfer15 : IBatteryXfer
	{
		/** battery voltage constants*/		
		/* Minimum 2.2V  Maxximum 3.0V customer specified 3 July 2014 */
		const float k100_BATTERY_VOLTAGE = 2.9f;
		const float k75_BATTERY_VOLTAGE = 2.65f;
		const float k50_BATTERY_VOLTAGE = 2.45f;
		const float k25_BATTERY_VOLTAGE = 2.2f;
		const float kBATTERY_LOW_VOLTAGE = 2.2f;
		const float kBATTERY_DEAD_VOLTAGE = 1.8f;

		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public virtual double DataRawToReal(int raw, params object[] arguments)
		{			
            /*
            //Units = "V"
			//RawLow = 0
			//RawHigh* = 255 (May be different. Used later for saving only. 8-bit. 0-255)
			//RealLow = 2.2
			//RealHigh = 3.0
			//AlarmRange = 2.7 - 2.2 = .5
			//AlarmHigh = 3.0*/
			
			return 255.0 * (1.225 / raw);
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region IBatteryXfer Members

		public double GetRealValueAsPercentage(double real)
		{
			//Units = %
			//RealHigh = 100
			//RealLow = 0
			//AlarmLow = 25
			//AlarmHigh = 75
			/*First we determine which tier we're on (full, 3/4, 1/2, 1/4, dead), then we use simple interpolation (due to nonlinear between tiers)
			 * to determine the actual percentage for that tier and multiply by 25% to get the percentage for the whole tier.*/

			var v = real;

			// Above full voltage return 100%, at or below dead voltage return 0%
			if (v > k100_BATTERY_VOLTAGE)
			{
				return 100.0;
			} else if (v <= kBATTERY_DEAD_VOLTAGE) {
				return 0.0;
			}

			double lowerToUpperRange, diffToLowerBound, lowerTierVolt;

			/*we determine which tier the voltage is in and we calculate the percentage.*/

			if (v >= k75_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = k100_BATTERY_VOLTAGE - k75_BATTERY_VOLTAGE;
				diffToLowerBound = v - k75_BATTERY_VOLTAGE;
				lowerTierVolt = 75;
			}
			else if (v >= k50_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = k75_BATTERY_VOLTAGE - k50_BATTERY_VOLTAGE;
				diffToLowerBound = v - k50_BATTERY_VOLTAGE;
				lowerTierVolt = 50;
			}
			else if (v >= k25_BATTERY_VOLTAGE)
			{
				lowerToUpperRange = k50_BATTERY_VOLTAGE - k25_BATTERY_VOLTAGE;
				diffToLowerBound = v - k25_BATTERY_VOLTAGE;
				lowerTierVolt = 25;
			}
			else
			{
				lowerToUpperRange = k25_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE;
				diffToLowerBound = v - kBATTERY_DEAD_VOLTAGE;
				lowerTierVolt = 0;
			}

			// Example: 2.55 V gives 0.1 / 0.2 × 25 + 50 = 62.5%.
			return ((diffToLowerBound / lowerToUpperRange) * 25.0) + lowerTierVolt;
		}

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

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		#endregion

		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer15>(""); } }
	}
}
