using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	/// <summary>
	/// Voltage is inverse in raw; 419.84 is 2.5 × 167.936, so raw 116 gives about 3.60 V.
	/// </summary>
	class BatteryXfer12 : IBatteryXfer
	{
		// battery voltage constants
		const float k100_BATTERY_VOLTAGE = 3.6f;
		const float k75_BATTERY_VOLTAGE = 3.4f;
		const float k50_BATTERY_VOLTAGE = 3.3f;
		const float k25_BATTERY_VOLTAGE = 3.2f;
		const float kBATTERY_LOW_VOLTAGE = 3.1f;
		/// <summary>
		/// Low and dead share 3.1 V, so any voltage reported as low also reads as 0%.
		/// </summary>
		const float kBATTERY_DEAD_VOLTAGE = 3.1f;
	
		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public virtual double DataRawToReal(int raw, params object[] arguments)
		{
			//Units = "V"
			//RealHigh = 3.6
			//RealLow = 3.1
			//RawHigh = 255
			//RawLow = 0
			//AlarmLow = 3.2
			//AlarmHigh [Max Value] = 3.6
			//Sequences: 
			//		--- PEDZ Sequence -------------- PEDZ - Download Events
			//Code Snippet: 
			//		P01 : 01 : 02
			//		O vEx = 0x40 = 64 = '@'
			//		O vIn = (2 * 3192) = 6384;
			//		O v = 2500 * (vEx + vIn) / vIn / 1000;
			//		O return v;
			return 419.84 / (raw + 0.5);			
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
			/*First we determine which tier we're on (full, 3/4, 1/2, 1/4, dead), then we use simple interpolation 
			 * (due to nonlinear between tiers) to determine the actual percentage for that tier and multiply 
			 * by 25% to get the percentage for the whole tier.*/
			 
			double v = real;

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

			return (diffToLowerBound / lowerToUpperRange * 25.0) + lowerTierVolt;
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

		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer12>(""); } }
	}
}
