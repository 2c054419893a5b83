using System;
using System.Collections.Generic;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Common.Sensors.Xfer
{
    class ConductivityXfer1 : BaseXfer
    {
        const int Low = 1;

        /// <summary>
        /// arguments: [0] a List&lt;float[]&gt; with two coefficient sets, [1] a boxed short id,
        /// [2] a boxed int that is 1 to pick the first set, [3] the temperature. The casts unbox
        /// exactly, so a boxed int at [1] throws InvalidCastException.
        /// </summary>
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            var conversions_by_sensor = (List<float[]>)arguments[0];
            var bid = (short)arguments[1];
            var low_high_sensor = (int)arguments[2];

            float[] conversions;

            if (low_high_sensor == 1)
            {
                conversions = conversions_by_sensor[0];
            }
            else
            {
                conversions = conversions_by_sensor[1];
            }

            //the low voltage value will contain the max raw value
            var low_volt = conversions[9];

            // Raw is capped at conversions[9], rounded half up.
            if (raw > low_volt)
            {
                raw = (int)(low_volt + 0.5);
            }

            var temperature = System.Convert.ToDouble(arguments[3]);
            // Conductivity value with temperature correction
            // Alpha * T + Beta
            var calc1 = ((conversions[8] * temperature + conversions[7]) / 100 + 1) * raw;
            double current = 1;
            double result = 0;

            // Sixth-degree polynomial in calc1, using conversions[0..6] as coefficients from the
            // constant term up.
            for (int i = 0; i < 7; i++)
            {
                result += current * conversions[i];
                current *= calc1;
            }

            //the first sensor has a raw sufficiency check? we will do the same but only for the first sensor
            //actually sensor_low == first and sensor_high == second
            if (bid == 2344)
            {
                if (low_high_sensor == Low)
                {
                    if (raw < 100)
                    {
                        result = 0;
                    }
                }
                else
                {
                    //this particular else will exist for any additional sensors we design after the COndDuct2
                    if (raw < 2000)
                    {
                        result = 0;
                    }
                }

            }

            return result;
        }

        new public static IXfer Shared => NorsaFen.Current.GetInstance<ConductivityXfer1>();
    }
}
