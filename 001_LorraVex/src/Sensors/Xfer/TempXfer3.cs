/*
 * Converts a count to temperature as raw × 175.72 / 16384 − 46.85, using a 14-bit scale, so count
 * 8192 gives 41.01. The reverse formula undoes this, and its int cast truncates toward zero.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer3 : BaseXfer
    {
        private const ushort SensorBitSize = 14;

        private readonly double CONST_A = 175.72;

        private const double CONST_C = 46.85;

        private double CONST_B = Math.Pow(2, SensorBitSize);

        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer3>();

        public override double DataRawToReal(int raw, params object[] arguments)
            => raw * CONST_A / CONST_B - CONST_C;

        public override int DataRealToRaw(double real, params object[] arguments)
            => (int)((real + CONST_C) * CONST_B / CONST_A);
    }
}
