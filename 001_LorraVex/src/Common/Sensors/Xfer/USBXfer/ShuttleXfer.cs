/*
 * Converts a raw battery reading to volts and maps the volts to a charge percentage and a
 * low-battery flag through fixed float thresholds.
 */
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	/// <summary>
	/// DataRawToReal here overrides the base method, so it is also used when called through the
	/// base type or the transfer interface.
	/// </summary>
	class ShuttleXfer : BaseXfer
	{
		private const float k100_BATTERY_VOLTAGE = 2.8F;
		private const float k75_BATTERY_VOLTAGE = 2.6F;
		private const float k50_BATTERY_VOLTAGE = 2.5F;
		private const float k25_BATTERY_VOLTAGE = 2.3F;
		private const float kBATTERY_LOW_VOLTAGE = 2.4F;
		private const float kBATTERY_DEAD_VOLTAGE = 2.2F;
		private const float kBATTERY_DELTA_VOLTAGE = (k100_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE); 
		public override double DataRawToReal(int raw, params object[] arguments)
		{
			// Linear scaling with no offset: raw 100 gives 2.578125.
			return (0.02578125 * raw);
		}

		public double GetRealValueAsPercentage(double real)
		{
			double x_Voltage = real;
			double curr_range = kBATTERY_DELTA_VOLTAGE;
			double curr_pct = 0;

			// Voltages above the top threshold clamp to 100, and voltages at or below the dead
			// threshold clamp to 0.
			if(x_Voltage > k100_BATTERY_VOLTAGE)
			{
				return 100.0;
			}
			if(x_Voltage <= kBATTERY_DEAD_VOLTAGE)
			{
				return 0.0;
			}

			// Four bands, each worth 25 percent and interpolated linearly: 2.2 to 2.3, 2.3 to 2.5,
			// 2.5 to 2.6 and 2.6 to 2.8 volts.
			if(x_Voltage >= k75_BATTERY_VOLTAGE)
			{
				curr_range = k100_BATTERY_VOLTAGE - k75_BATTERY_VOLTAGE;
				x_Voltage = x_Voltage - k75_BATTERY_VOLTAGE;
				curr_pct = 75;
			}
			else if(x_Voltage >= k50_BATTERY_VOLTAGE)
			{
				curr_range = k75_BATTERY_VOLTAGE - k50_BATTERY_VOLTAGE;
				x_Voltage = x_Voltage - k50_BATTERY_VOLTAGE;
				curr_pct = 50;
			}
			else if(x_Voltage >= k25_BATTERY_VOLTAGE)
			{
				curr_range = k50_BATTERY_VOLTAGE - k25_BATTERY_VOLTAGE;
				x_Voltage = x_Voltage - k25_BATTERY_VOLTAGE;
				curr_pct = 25;
			}
			else 
			{
				curr_range = k25_BATTERY_VOLTAGE - kBATTERY_DEAD_VOLTAGE;
				x_Voltage = x_Voltage - kBATTERY_DEAD_VOLTAGE;
			}		
			// For 2.55 V: the 50 band with width 0.1 gives (0.05 / 0.1) * 25 + 50 = 62.5.
			return ((x_Voltage / curr_range) * 25) + curr_pct;
		}

		public bool IsLowBattery(double real)
		{
			// The low threshold does not line up with a band edge: 2.4 V counts as low while its
			// percentage is 37.5.
			return (real <= kBATTERY_LOW_VOLTAGE);
		}

		public static IXfer Shared => NorsaFen.Current.GetInstance<ShuttleXfer>();
	}
}
