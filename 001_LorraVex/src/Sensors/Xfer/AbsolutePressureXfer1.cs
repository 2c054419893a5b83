/*
 * Turns raw pressure readings into SI pressure with a six-coefficient quadratic in temperature and
 * the raw value; DataRawToReal takes the temperature and calibration from the arguments array. The
 * keep-alive path reads its reading and temperature from a double array instead. The stats path
 * converts two raw values and returns the size of their difference. Error codes map to the
 * -888.888 sentinel: DataRawToReal checks for -888, while Hold and StatsRawToReal check for 65534.
 */
using System;

namespace LorraVex.Sensors.Xfer
{
    /// <summary>
    /// Xfer function for Absolut pressure sensors
    /// </summary>
    internal class AbsolutePressureXfer1 : BaseXfer
    {

        private const int kRAW_SENSOR_ERROR = 65534;

        public override double DataRawToReal(int raw, params object[] arguments)
        {

            if (raw == -888)
            {
                return -888.888;
            }

            // arguments must hold a temperature that converts to double, followed by a float[]
            // with at least six coefficients; otherwise the cast or the indexing throws.
            var temp = Convert.ToDouble(arguments[0]);
            var calibration = (float[])arguments[1];

            double result = calibration[0] + (calibration[1] * temp) + (calibration[2] * raw)
                                 + (calibration[3] * temp * temp) + (calibration[4] * raw * raw)
                                 + (calibration[5] * temp * raw);

            return ConvertValueToSI(result);
        }


        private double ConvertValueToSI(Double result)
        {
            return Utilities.Units.Pressure.ToSI(result, false);
        }

        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            // D_FinalValue = d[0] + d[1]*Tc + d[2]*Traw + d[3]*Tc*Tc + d[4]*Traw*Traw + d[5]*Tc*Traw

            var calibration = (float[])arguments[0];
            // rawData[0] is the raw reading and rawData[1] the temperature. Unlike DataRawToReal,
            // a null or short calibration returns the sentinel here instead of throwing.
            var rawData = (double[])arguments[1];

            if (calibration == null || calibration.Length < 6 || rawData[0] == -888.888)
            {
                return -888.888;
            }

            double nativeReferenceTemperature = rawData[0];
            double temp = rawData[1];

            var value = Convert.ToDouble(calibration[0]) +
                       (Convert.ToDouble(calibration[1])*temp) +
                       (Convert.ToDouble(calibration[2])*nativeReferenceTemperature) +
                       (Convert.ToDouble(calibration[3])*temp*temp) +
                       (Convert.ToDouble(calibration[4])*nativeReferenceTemperature*nativeReferenceTemperature) +
                       (Convert.ToDouble(calibration[5])*temp*nativeReferenceTemperature);

            value = ConvertValueToSI(value);

            return value;
        }

        public override double Hold(int raw, params object[] arguments)
        {
            if (raw == kRAW_SENSOR_ERROR)
            {
                return -888.888;
            }
            else
                return raw;
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            if (raw == kRAW_SENSOR_ERROR)
            {
                return -888.888;
            }

            var temp = Convert.ToDouble(arguments[0]);
            var calibration = (float[])arguments[1];
            // arguments[2] must be a boxed int, because unboxing any other type throws
            // InvalidCastException.
            var oldTemp = (int) arguments[2];

            var realOldValue = DataRawToReal(oldTemp, new object[] { temp, calibration });

            // Example: with only calibration[2] = 0.5 set, oldTemp 1000 and raw 10 give native
            // values 500 and 495. The native difference is therefore 5, before each side is
            // converted to SI.
            var newTemp = oldTemp - raw;
            var realNewValue = DataRawToReal(newTemp, new object[] { temp, calibration });
            var diff = Math.Abs(realNewValue - realOldValue);

            return diff;
        }

        public static Xfers.IXfer Shared
        {
            get
            {

                return NorsaFen.Current.GetInstance<AbsolutePressureXfer1>("");
            }
        }
    }
}
