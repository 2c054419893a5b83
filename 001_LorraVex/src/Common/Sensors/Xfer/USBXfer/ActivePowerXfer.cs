/*
 * Converts a raw 24-bit two's-complement power sample to watts by scaling it with a calibration
 * multiplier and rounding to two decimals. It inverts that conversion by a binary search over the
 * raw range. CalibrationMultiplier can be replaced at run time and is read on each conversion.
 */
using System;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;


namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
    public class ActivePowerXfer : BaseXfer
    {
        double FullRaw = Math.Pow(2.0, 24.0);
        private float m_fCalibrationMultiplier = 0.0009931893f;
        private IUnit _unit;

        public float CalibrationMultiplier
        {
            get => m_fCalibrationMultiplier;
            set => m_fCalibrationMultiplier = value;
        }

        /// <summary>
        /// Create a new equipment convert.
        /// </summary>
        public ActivePowerXfer()
        {
            AssociateUnit();
        }

        private void AssociateUnit()
        {
            //we need to know how we will move from raw <-> real
            _unit = Units.ActivePower;
        }

        private double PlugLoadWattsXfer(double raw)
        {
            // We need to subtract 2^24 (1.6777216e+07) if the raw is 2^23 (8.388608e+06) or more
            if (raw > 8.388607e+06)
            {
                // Sign-extends the 24-bit value: raw 16776216 becomes -1000, about -0.99 W.
                raw -= 1.6777216e+07;
            }

            double watts = m_fCalibrationMultiplier * raw;
            // IEEE equality treats 0.0 and -0.0 alike, so either zero becomes positive zero here,
            // before rounding.
            if (watts == -0.0)
            {
                watts = 0.0;
            }

            // Raw 1000 gives 0.9931893, which rounds to 0.99.
            return Math.Round(watts, 2);
        }

        //IXfer
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return PlugLoadWattsXfer(raw);
        }


        /// <summary>
        /// Real to Int.
        /// </summary>
        /// <returns>The to raw.</returns>
        /// <param name="real">Real.</param>
        /// <param name="arguments">Arguments.</param>
        public override int DataRealToRaw(double real, params object[] arguments)
        {
            //Binary search
            int last_raw = 0;
            // Searches raw 0 to 2^24 - 1. For a real of 0.99, any raw from 992 to 1001 rounds to
            // 0.99, and the first such mid visited is returned.
            int ub = (int)(FullRaw - 1); // 24-bit signed int
            int mid = ub / 2;
            // This differs from the first mid, 8388607, so the loop runs at least once.
            int previous = 2000000;
            int loopCount = (int)(FullRaw - 1);
            int i = 0;

            double toNonExp = Math.Round(real * 1000.0) / 1000.0;

            while (mid != previous && i < loopCount)
            {
                previous = mid;
                var value = DataRawToReal(mid);
                var valueToNonExp = Math.Round(value * 1000.0) / 1000.0;
                
                if (valueToNonExp.Equals(toNonExp))
                {
                    return mid;
                }

                if (value < real)
                {
                    last_raw = mid;
                    mid = ((ub - last_raw) / 2) + last_raw;;

                }
                else
                {
                    ub = mid;
                    mid = ((ub - last_raw) / 2) + last_raw;;
                }
                
                i++;
                if (mid == previous)
                {
                    // With no rounded match, this returns the last midpoint once the interval
                    // stops narrowing.
                    return mid;
                }

            }

            return -1;
        }

        public static IXfer Shared => NorsaFen.Current.GetInstance<ActivePowerXfer>();
    }
}
