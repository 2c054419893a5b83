/*
 * Applies a fixed quadratic to each raw count and writes each conversion to the debug log through
 * the logger taken from NorsaFen.Current when the object is constructed.
 */
using System;
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    public class ElnotecPressureXfer : BaseXfer
    {
        readonly ILogger _logger;

        /// <summary>
        /// Of the values in this array, only the third one is also used by DataRawToReal; the
        /// quadratic and linear terms there are separate literals.
        /// </summary>
        public double[] ForwardCoeffients = new[] { SCALED_COEFFICIENT_1, SCALED_COEFFICIENT_2, SCALED_COEFFICIENT_3 };
        const double SCALED_COEFFICIENT_1 = 1.36981E-09;
        const double SCALED_COEFFICIENT_2 = 4.01732e-3;
        const double SCALED_COEFFICIENT_3 = -144.1;

        public ElnotecPressureXfer()
        {
            _logger = NorsaFen.Current.Logger;
        }

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            var quadratic = 0.9413;
            var linear = 105.31;
            var offset = SCALED_COEFFICIENT_3;
            // Example: raw 10 gives 0.9413 × 100 + 105.31 × 10 − 144.1 = 1003.13.
            var value = (quadratic * Math.Pow(raw, 2)) + (linear * raw) + offset;
            _logger.Debug(String.Format("ElnotecPressureXfer: Converted Value = {0}, RawValue = {1}", value, raw));
            return value;
        }
    }
}
