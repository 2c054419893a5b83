/*
 * Battery transfer that turns a raw count into volts by dividing by 76.64, then reports charge in
 * three steps rather than by interpolation. Above 2.9 it is 100, from 2.7 upward 66, from 2.53
 * upward 33, and below that 0; IsLowBattery matches the drop below 66. The comparisons use float
 * constants widened to double, so a double exactly 2.7 falls just under the 2.7f threshold. Only
 * the data conversion and the two battery checks are implemented.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{	
	class BatteryXfer3 : IBatteryXfer
	{
		 /*
        //2.9v, 2.7v, 2.53v
       
        //"Full = 2.9V, 2/3 = 2.7V, 1/3 = 2.53V"

        //100% = 2.9V
        //66% = 2.7V
        //33% = 2.53V
        
        //Units* = "%" (concreted to "V" for PEDZ Sequences)
        //RawLow = 0
        //RawHigh* = 217 (8-bit. 0-255)
        //RealLow = 2.53
        //RealHigh = 2.9
        //AlarmRange = 2.9 - 2.53 = .37
        //AlarmHigh = 2.7
	*/
		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double DataRawToReal(int raw, params object[] arguments)
		{
			// For example, raw 217 gives about 2.831, which falls in the 66 step.
			return raw / 76.64;
		}

		public int DataRealToRaw(double real, params object[] arguments)
		{
			throw new NotImplementedException();
		}

		public double StatsRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}
		#endregion

		#region IBatteryXfer Members

		public double GetRealValueAsPercentage(double real)
		{
			var v = real;

			// A strict greater-than, so a value at the full voltage itself gets 66, not 100.
			if (v > kBATTERY_FULL_VOLTAGE)
			{
				return 100d;
			}
			else if (v >= kBATTERY_TWO_THIRDS_VOLTAGE)
			{
				return 66d;
			}
			else if (v >= kBATTERY_ONE_THIRD_VOLTAGE)
			{
				return 33d;
			}
			else
				return 0d;

		}
		const float kBATTERY_FULL_VOLTAGE = 2.9f;
		const float kBATTERY_TWO_THIRDS_VOLTAGE = 2.7f;
		const float kBATTERY_ONE_THIRD_VOLTAGE = 2.53f;

		public bool IsLowBattery(double real)
		{
			return real < kBATTERY_TWO_THIRDS_VOLTAGE;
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
		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer3>(""); } }
	}
}
