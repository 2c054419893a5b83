/*
 * Converts a raw 32-bit energy word by reading its bits as an IEEE single-precision float, and
 * inverts that conversion by a binary search over the raw range.
 */
using System;
using LorraVex.Sensors.Xfer;
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;

namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
    public class ActiveEnergyXfer : BaseXfer
    {
        double FullRaw = Math.Pow(2.0, 32.0);
        private IUnit _unit;

        public ActiveEnergyXfer()
        {
            AssociateUnit();
        }

        private double PlugLoadkWhXfer(int raw)
        {
            float temp_kWh;

            // Reinterprets the bits rather than converting the number, so 0x3F800000 yields 1.0.
            temp_kWh = BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);

            return Math.Round(temp_kWh, 8);
        }

        private void AssociateUnit()
        {
            //we need to know how we will move from raw <-> real
            _unit = Units.RealEnergy;
        }



        //IXfer
        public override int DataRealToRaw(double real, params object[] arguments)
        {
            //Binary search
            var last_raw = 0L;
            // The search treats raw as unsigned across 0 to 2^32 - 1 and casts to int unchecked,
            // so counts above int.MaxValue pass as negative ints with the same bits.
            var ub = (long)(FullRaw - 1);  // 32-bit unsigned int
            var mid = ub / 2;
            // This starting value differs from mid, so the loop runs at least once.
            var previous = 2000000L;
            var loopCount = (long)(FullRaw - 1);
            var i = 0;

            var toNonExp = Math.Round(real * 1000.0) / 1000.0;

            while (mid != previous && i < loopCount)
            {
                previous = mid;
                var value = DataRawToReal(unchecked((int)mid));
                var valueToNonExp = Math.Round(value * 1000.0) / 1000.0;

                // Both sides are rounded to three decimals, so a real such as 1.0004 matches any
                // raw whose value also rounds to 1.0.
                if (valueToNonExp.Equals(toNonExp))
                {
                    return unchecked((int)mid);
                }

                if (value < real)
                {
                    last_raw = mid;
                    mid = ((ub - last_raw) / 2) + last_raw;

                }
                else
                {
                    ub = mid;
                    mid = ((ub - last_raw) / 2) + last_raw;
                }

                i++;
                if (mid == previous)
                {
                    // When the interval stops shrinking, the current mid is returned even without
                    // a rounded match.
                    return unchecked((int)mid);
                }

            }
            return -1;
        }

        public static IXfer Shared => NorsaFen.Current.GetInstance<ActiveEnergyXfer>();

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return PlugLoadkWhXfer(raw);
        }
    }
}
