/*
 * Provides two ways to turn raw data into temperature for this sensor. One reinterprets a single
 * 32-bit word as a float; the other applies a linear scale to the first element of an array, and
 * ReverseXferFunction inverts that linear scale. The constructors set the same Celsius/Fahrenheit
 * display settings. Clone uses the parameterless constructor and then CloneData, and
 * UsesRealForLimits returns true.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Sensors.Xfer;

namespace LorraVex.Sensors
{
    /// <summary>
    /// Temperature sensor
    /// </summary>
    public class TempSensor45 : DeviceSensors, ISensorInterface
    {
        readonly double FullRaw = Math.Pow(2, 16);
        readonly double[] ParamValues = { 10000, double.PositiveInfinity };

        private double a_coeff = 1.35965271e-15;
        private double b_coeff = -2.30427731e-12;
        private double c_coeff = -5.4368437e-09;
        private double d_coeff = 2.62007805e-05;
        private double e_coeff = 0.222192256;
        private double f_coeff = -242.011525;
        private double bspRtdTempBalanceResistor = 4020;
        private double bspRtdTempGain = 4;
        private double bspRtdTempGainMultiplier = 32767;

        public TempSensor45()
            : base(null, 3, (byte)69)
        {
            this.DisplayPattern = "###.##";
            this.Units = "°C";
            this.USUnits = "°F";
            this.SIUnits = "°C";
            this.Unit = LorraVex.Utilities.Units.Temperature;
        }
        
        public TempSensor45(ILogger logger, int decimalPlaces)
		: base(logger, decimalPlaces, (byte)69)
		{
			this.DisplayPattern = "###.##";
			this.Units = "°C";
		    this.USUnits = "°F";
		    this.SIUnits = "°C";
			this.Unit = LorraVex.Utilities.Units.Temperature;
		}

        public override DeviceSensors Clone()
        {
            TempSensor45 sensor = new TempSensor45();
            CloneData(sensor);
            return sensor;
        }

        public override double Xfer(int rawData, bool convertUnits)
        {

            // Reinterprets the integer's four bytes, in machine byte order, as an IEEE
            // single-precision value. No scaling or unit conversion is applied.
            float complement = BitConverter.ToSingle(BitConverter.GetBytes(rawData), 0);
            return complement;

        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
           
            // Example: raw 8191 gives 175 × 8191 / 16382 = 87.5, minus 45 = 42.5 °C. Only
            // rawData[0] is read, and the result is returned in Celsius.
            return (-45) + (((175.0) * rawData[0]) / 16382.0);
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            // Multiplies (temperature + 45) / 175 by 16384, and the int cast truncates the result
            // toward zero.
            return (int)(((16384.0) * ((rawSensorValue + 45) / 175.0)));
        }

        public override double ConvertToUSUnits(double inputValue)
        {
            return ConvertTemperatureToUSUnits(inputValue);
        }

        public override double ConvertToSIUnits(double inputValue)
        {
            return ConvertTemperatureToSIUnits(inputValue);
        }

        public override bool UsesRealForLimits()
        {
            return true;
        }
    }
}
