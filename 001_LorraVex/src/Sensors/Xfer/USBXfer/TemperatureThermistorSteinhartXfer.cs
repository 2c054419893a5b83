/*
 * Converts a 12-bit thermistor count to °C with a Steinhart–Hart curve whose coefficients and
 * reference resistance are held in instance fields. A float array passed to DataRawToReal or
 * SetCoefficientArray replaces them for that call and every later one.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer.USBXfer
{
    public class TemperatureThermistorSteinhartXfer : BaseXfer
    {
        private float[] coefficientArray = new float[5];

        private float coefficientA = 0.0010261807f;

        private float coefficientB = 0.00023966625f;

        private float coefficientC;

        private float coefficientD = 1.5455845e-7f;

        private float coefficientOHMS = 10000;

        public static IXfer Shared => NorsaFen.Current.GetInstance<TemperatureThermistorSteinhartXfer>();

        public void SetCoefficientArray(float[] coefficients)
        {
            coefficientArray = coefficients;
            // The array needs at least five entries, in the order A, B, C, D, reference ohms, or
            // indexing throws. Later edits to the array take effect only when the values are
            // copied again.
            SetCoefficientValues();
        }

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (arguments != null && arguments.Length > 0)
            {
                if (arguments[0] is float[] coefficients)
                {
                    SetCoefficientArray(coefficients);
                }
            }

            return TempC(raw);
        }

        private double TempC(double raw)
        {
            double R = 0;
            // Half a count centers the step. With the default values, count 2047 gives about 9995
            // Ω and roughly 25 °C.
            raw += 0.5;
            // The 4096 full scale is fixed; the reference resistance comes from coefficientOHMS.
            R = (raw / (4096 - raw) * coefficientOHMS);
            var Kelvin = 1 / (coefficientA + (coefficientB * Math.Log(R)) + (coefficientD * Math.Pow(Math.Log(R), 3)));
            return Kelvin - 273.16;
        }

        private void SetCoefficientValues()
        {
            coefficientA = coefficientArray[0];
            coefficientB = coefficientArray[1];
            coefficientC = coefficientArray[2];
            coefficientD = coefficientArray[3];
            coefficientOHMS = coefficientArray[4];
        }
    }
}
