/*
 * Reads the raw 32-bit value as an IEEE 754 float and converts it with Units.Pressure.ToSI; one
 * specific raw value skips this and returns -888.888 on both the data and statistics paths.
 */
using LorraVex.Sensors.Xfers;
using LorraVex.Utilities;
using System;

namespace LorraVex.Sensors.Xfer
{
    class DifferentialPressureXfer1 : BaseXfer
    {
        const uint kRAW_SENSOR_ERROR = 3294509138;
        
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            if (raw == -1000458158)
            {
                return -888.888;
            }
            // GetBytes followed by ToSingle keeps the integer's bit pattern as it is, so raw
            // 0x3F800000 decodes to 1.0 before the unit conversion.
            float value = BitConverter.ToSingle(BitConverter.GetBytes(raw), 0);
            // Convert to Pascals.
            value = (float)Units.Pressure.ToSI(value);
            return value;
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            if (raw == -1000458158)
            {
                return -888.888;
            }
            return DataRawToReal(raw, arguments);
        }

        #region Public Static Properties
        public static IXfer Shared 
            => NorsaFen.Current.GetInstance<DifferentialPressureXfer1>();
        #endregion
    }
}
