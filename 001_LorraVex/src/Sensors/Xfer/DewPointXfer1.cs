/*
 * Derives a dew point from a pair of temperature and relative humidity values instead of from a
 * single raw count, so the plain data path returns NaN.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class DewPointXfer1 : BaseXfer
    {
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return double.NaN;
        }

        public override double KeepAliveDataRawToReal(int raw, params object[] arguments)
        {
            // arguments[0] must be a double array holding the temperature and then the humidity;
            // raw itself is ignored.
            var values = (double[])arguments[0];
            double Temperature = values[0];
            double RH = values[1];
            // Near-zero humidity returns -273 before the logarithm below is taken of zero.
            if (RH < 0.000001)
            {
                return -273;
            }
            else if (RH >= 100)
            {
                return Temperature;
            }
            else
            {
                double A = 6.1078 * Math.Pow(10, Temperature * 7.5 / (Temperature + 237.3));
                double Pv = RH * A / 100;
                // Example: 20 degrees and 50 % give A ≈ 23.38 and Pv ≈ 11.69, which yields a dew
                // point of about 9.3 degrees.
                return (-430.22 + 237.7 * Math.Log(Pv)) / (-Math.Log(Pv) + 19.08);
            }
        }

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<DewPointXfer1>();
        #endregion
    }
}
