/*
 * Converts a raw count from a resistance-bridge temperature input to Celsius. The count becomes a
 * resistance through a 4020-ohm balance resistor against a 4 × 32767 span, and a fifth-order
 * polynomial maps that resistance to temperature. ReverseXferFunction works backwards: a
 * Callendar–Van Dusen style equation for a 1000-ohm element gives the resistance, and the bridge
 * ratio is solved for the count. Xfer can convert the result to US units, and Clone uses the
 * parameterless constructor plus CloneData.
 */
using System;
using LorraVex.Logs;
using LorraVex.Utilities;
using LorraVex.Sensors.Xfer;

namespace LorraVex.Sensors
{
    public class TempSensor50 : DeviceSensors, ISensorInterface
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

        public TempSensor50()
            : base(null, 3, (byte)80)
        {
            this.DisplayPattern = "###.##";
            this.Units = "°C";
            this.USUnits = "°F";
            this.SIUnits = "°C";
            this.Unit = LorraVex.Utilities.Units.Temperature;
        }
        
        public TempSensor50(ILogger logger, int decimalPlaces)
		: base(logger, decimalPlaces, (byte)80)
		{
			this.DisplayPattern = "###.##";
			this.Units = "°C";
		    this.USUnits = "°F";
		    this.SIUnits = "°C";
			this.Unit = LorraVex.Utilities.Units.Temperature;
		}

        public override DeviceSensors Clone()
        {
            TempSensor50 sensor = new TempSensor50();
            CloneData(sensor);
            return sensor;
        }
        
        private double GetCelsiusValue(int rawSensorValue)
        {
            var resistance = Convert.ToDouble(rawSensorValue);
            // Bridge ratio R = raw × 4020 / (131068 − raw). The divisor is zero at raw 131068 and
            // negative above it. Example: raw 26109 gives about 1000 ohms.
            var resistanceOhms = (resistance * bspRtdTempBalanceResistor) / ((bspRtdTempGain * bspRtdTempGainMultiplier) - resistance);
            // At 1000 ohms the six terms sum to roughly 0 °C, which agrees with the reverse
            // function giving 1000 ohms at 0 °C.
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
            // Here rawSensorValue is a temperature in Celsius. At 0 the result is exactly 1000
            // ohms, because every other term is multiplied by a power of the temperature.
            double res0 = ohmsToCelcius0C * (1 + (tempCoefficient * rawSensorValue) + (fixedTempCoefficient * Math.Pow(rawSensorValue, 2)) +
                                             ((rawSensorValue - 100) * subZeroTempCoefficient * Math.Pow(rawSensorValue, 3)));
            // Solves the bridge ratio for the count. Example: 131068 / (4020 / 1000 + 1) =
            // 26109.2, which the cast truncates to 26109.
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
