using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    /// <summary>
    /// The percentage is linear with no clamp, so values can go below 0% or above 100%.
    /// </summary>
    class BatteryXfer2 : IBatteryXfer
    {
       /*
        //9+ percentage calculations: (readout value - min. readout Value)/(max. readout value - min. readout value)*100%
        //max. readout value is computer(DatabaseID) specific, min. readout value is static
        
        //"The lowest usable readout is 2.7V, though the LED turns to red at 3.1V."
        //High = 3.0072V -- computer specific, 
        //Low = 1.6V
        
        //Dead: 1.5V
        
        //Units = "V"
        //RawLow = 1.6094870567321777f
        //RawHigh* = 70.83 <Total of A/D converter (8-bit)> (May be different. Used later for saving only. 8-bit. 0-255)
        //RealLow = 2
        //RealHigh = 3.0072
        //AlarmRange = 3.0072f - 1.6094870567321777f = 1.3977129432678224f
        //AlarmHigh = 3.0072
        */

		#region IXfer Members

		public double AdvRawToReal(int raw, params object[] arguments)
		{
			throw new NotImplementedException();
		}
		readonly double VrefValue = 70.83;
		public double DataRawToReal(int raw, params object[] arguments)
		{
           return (double)raw / VrefValue;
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
			//9+ percentage calculations: (readout value - min. readout Value)/(max. readout value - min. readout value)*100%
			//max. readout value is computer(databaseID) specific, min. readout value is static
            var v = real;
			// 71.545 is 100 / (3.0072 − 1.60949), so 3.0072 V gives 100% and 1.6095 V gives 0%.
			return 71.54544879233588 * (v - 1.60948705673217773);
		}
		const float kBATTERY_FULL_VOLTAGE = 3.0072f;
		const float kBATTERY_LOW_VOLTAGE = 2.0f;
		const float kBATTERY_DEAD_VOLTAGE = 1.609487f;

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

		public static IXfer Shared { get { return NorsaFen.Current.GetInstance<BatteryXfer2>(""); } }
	}
}
