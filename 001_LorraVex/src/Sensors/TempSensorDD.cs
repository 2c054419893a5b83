/*
 * Converts a raw count from a 15-bit resistance-bridge temperature input to Celsius. The count
 * becomes a resistance through a 4020-ohm balance resistor against a full scale of 32768, and a
 * fifth-order polynomial maps that resistance to temperature. ReverseXferFunction computes the
 * resistance for a temperature with a Callendar–Van Dusen style equation for a 1000-ohm element,
 * then solves the bridge ratio for the count. Xfer can convert the result to US units, and Clone
 * uses the parameterless constructor plus CloneData.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Sensors
{
    public class TempSensorDD : DeviceSensors, ISensorInterface
    {
        /// <summary>
        /// 2^15 = 32768, the same span as gain 1 times the multiplier 32768 used in the bridge
        /// formula.
        /// </summary>
        readonly double FullRaw = Math.Pow(2, 15);
        readonly double[] ParamValues = { 10000, double.PositiveInfinity };

        private double a_coeff = 1.35965271e-15;
        private double b_coeff = -2.30427731e-12;
        private double c_coeff = -5.4368437e-09;
        private double d_coeff = 2.62007805e-05;
        private double e_coeff = 0.222192256;
        private double f_coeff = -242.011525;
        private double bspRtdTempBalanceResistor = 4020;
        private double bspRtdTempGain = 1;
        private double bspRtdTempGainMultiplier = 32768;

        public TempSensorDD()
            : base(null, 3, (byte)221)
        {
            this.DisplayPattern = "###.##";
            this.Units = "°C";
            this.USUnits = "°F";
            this.SIUnits = "°C";
            this.Unit = LorraVex.Utilities.Units.Temperature;
        }
        
        public TempSensorDD(ILogger logger, int decimalPlaces)
		: base(logger, decimalPlaces, (byte)221)
		{
			this.DisplayPattern = "###.##";
			this.Units = "°C";
		    this.USUnits = "°F";
		    this.SIUnits = "°C";
			this.Unit = LorraVex.Utilities.Units.Temperature;
		}

        public override DeviceSensors Clone()
        {
            TempSensorDD sensor = new TempSensorDD();
            CloneData(sensor);
            return sensor;
        }
        
        private double GetCelsiusValue(int rawSensorValue)
        {
            var resistance = Convert.ToDouble(rawSensorValue);
            // R = raw × 4020 / (32768 − raw), so the divisor is zero at raw 32768. Example: raw
            // 6527 gives about 1000 ohms, which the polynomial maps to roughly 0 °C.
            var resistanceOhms = (resistance * bspRtdTempBalanceResistor) / ((bspRtdTempGain * bspRtdTempGainMultiplier) - resistance);
            var value = (a_coeff * Math.Pow(resistanceOhms, 5)) + (b_coeff * Math.Pow(resistanceOhms, 4)) +
                        (c_coeff * Math.Pow(resistanceOhms, 3)) + (d_coeff * Math.Pow(resistanceOhms, 2)) +
                        (e_coeff * resistanceOhms) + f_coeff;
            return value;
        }

        public override double Xfer(int[] rawData, bool convertUnits)
        {
            double value = GetCelsiusValue(rawData[0]);

            if (convertUnits)
            {
                value = ConvertToUSUnits(value);
            }
            return value;
        }

        public override int ReverseXferFunction(double rawSensorValue)
        {
            double ohmsToCelcius0C = 1000;
            double tempCoefficient = 0.0039083;
            double fixedTempCoefficient = -5.775e-7;
            double subZeroTempCoefficient = -4.183e-12;
            // Here rawSensorValue is a temperature in Celsius. At 0 °C the expression is exactly
            // 1000 ohms.
            double res0 = ohmsToCelcius0C * (1 + (tempCoefficient * rawSensorValue) + (fixedTempCoefficient * Math.Pow(rawSensorValue, 2)) +
                                             ((rawSensorValue - 100) * subZeroTempCoefficient * Math.Pow(rawSensorValue, 3)));
            // Example: 0 °C gives 32768 / (4020 / 1000 + 1) = 6527.5, which the int cast truncates
            // to 6527.
            return (int)(bspRtdTempGain * bspRtdTempGainMultiplier / (bspRtdTempBalanceResistor / res0 + 1));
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
