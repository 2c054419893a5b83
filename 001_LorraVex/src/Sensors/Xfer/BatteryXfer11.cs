using System;
using System.Linq;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
	/// <summary>
	/// Voltage is inversely proportional to the 8-bit raw value, because the reading measures the
	/// reference against the battery.
	/// </summary>
	class BatteryXfer11 : IBatteryXfer
	{
		//100% = 3.6
		//75% = 3.45
		//50% = 3.35-3.3
		//25% = 3.2
		//0% = 3.0

		readonly double FullRaw = Math.Pow(2, 8) - 1;

		// battery voltage constants

		/*The LI ION cell used can be anywhere from a minimum of 4.2 volts down to about 2.3 volts max discharge rate. 
		
		We are operating the battery from 3.1 to 3.6 volts as we need to use a step-down voltage 
		regulator to get a steady 3.3 volts for the MSP430. With the TMP112+SD in the sampling mode 
		the voltage across the battery will be ~3.5 to 3.6 and typically near 3.6 while the logger 
		is attached to a computer and USB is supplying regulated 5 volts to the battery.*/

		//ok, this is a bit backwards; the percentage needs to go from 100 at the top down to 0 at the bottom.
		const float BATTERY_LOW_VOLTAGE = 3.1f;
		const float k100_BATTERY_VOLTAGE = 3.6f;
		const float k75_BATTERY_VOLTAGE = 3.45f;
		const float k50_BATTERY_VOLTAGE = 3.35f; //should actually be 3.3
		const float k25_BATTERY_VOLTAGE = 3.2f;
		const float kBATTERY_DEAD_VOLTAGE = 3.1f;
		const float kBATTERY_LOW_VOLTAGE = 3.3f;
		const float kBATTERY_FULL_VOLTAGE = 3.6f;

		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Raw 0 gives 1275 V; raw 177 gives 2.5 × 255 / 177.5, about 3.59 V.
		/// </summary>
		public double DataRawToReal(int raw, params object[] arguments)
		{
			//Units = "V"
			//RealHigh = 3.6
			//RealLow = 3.0
			//RawHigh = 255
			//RawLow = 0
			//AlarmLow = 3.3
			//AlarmHigh [Max Value] = 3.6
			//Shared Transform: [Entire Range]
			//Pseudo Code: 
			//V = 2500 mV * (FSR / Bits) / 1000
			//Voltage = VRefin * (1 / VUcal) + VRefin
			return Math.Round(2.5 * FullRaw / (raw + 0.5), 2);
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region IBatteryXfer Members

		public double GetRealValueAsPercentage(double real)
		{
			/*voltage at this point may be up to 4.2v or as low as 0v. Normal operation should be between 3.1 and 3.6v.

			//Units = %
			//RealHigh = 100
			//RealLow = 0
			//AlarmLow = 25
			//AlarmHigh = 75
			First we determine which tier we're on (full, 3/4, 1/2, 1/4, dead), then we use simple interpolation (due to nonlinear between tiers) to determine the actual percentage for that tier and multiply by 25% to get the percentage for the whole tier.*/

			double v = real;

			// Above full voltage, return 100%
			if (v > k100_BATTERY_VOLTAGE)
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

			// Tier edges come from the k constants; 3.5 V gives 0.05 / 0.15 × 25 + 75, about
			// 83.3%.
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

			resultBatteryPercentage = (diffToLowerBound / lowerToUpperRange * 25) + lowerTierVolt;

			return resultBatteryPercentage;
		}

		public double Hold(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Low-battery uses the 3.1 V dead threshold, not kBATTERY_LOW_VOLTAGE (3.3 V).
		/// </summary>
		public bool IsLowBattery(double real)
		{
			return real < BATTERY_LOW_VOLTAGE;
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
		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer11>(""); } }
	}
}
