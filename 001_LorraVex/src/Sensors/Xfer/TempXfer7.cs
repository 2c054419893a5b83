/*
 * Maps a count linearly to temperature as −45 + 175 × raw / 16382, so 8191 gives 42.5.
 * AdvRawToReal instead reads the int's four bytes as a float without scaling.
 */
using System;
using LorraVex.Sensors.Xfers;

namespace LorraVex.Sensors.Xfer
{
    internal class TempXfer7 : BaseXfer
    {
        public static IXfer Shared => NorsaFen.Current.GetInstance<TempXfer7>();

        public override double AdvRawToReal(int raw, params object[] arguments)
        {
            var data = BitConverter.GetBytes(raw);
            var temp = BitConverter.ToSingle(data, 0);
            return temp;
        }

        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return ((-45) + ((175d * raw) / (16382d)));
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            // 175.0f is a float literal promoted to double here; the int cast truncates toward
            // zero.
            return (int)(16384 * ((real + 45) / (175.0f)));
        }
    }
}
