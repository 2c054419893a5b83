/*
 * Decodes and encodes a 16-bit light value whose top four bits are an exponent and whose bottom
 * twelve bits are a mantissa, with the value given by 0.01 × 2^exponent × mantissa. DataRealToRaw
 * picks the smallest exponent whose range can hold the value and then fills the mantissa, and
 * StatsRawToReal reuses the same decoding. A shared instance comes from
 * NorsaFen.Current.GetInstance.
 */
using LorraVex.Sensors.Xfers;
using System;

namespace LorraVex.Sensors.Xfer
{
    class LightXfer1 : BaseXfer
    {
        private const float BSP_OPT3001LIGHT_MIN_REAL = 0f;
        /// <summary>
        /// The largest encodable value is 0.01 × 4095 × 2^12 = 167731.2, the mantissa maximum at
        /// exponent 12.
        /// </summary>
        private const float BSP_OPT3001LIGHT_MAX_REAL = 167731.2f;

        private const float BSP_OPT3001LIGHT_RANGE_1_MIN = 0.00f;
        /// <summary>
        /// 40.95 is 0.01 × 4095, the most a 12-bit mantissa can express at exponent 0; each
        /// following range maximum doubles the one before it.
        /// </summary>
        private const float BSP_OPT3001LIGHT_RANGE_1_MAX = 40.95f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_1_EXP = 0;

        private const float BSP_OPT3001LIGHT_RANGE_2_MAX = 81.9f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_2_EXP = 1;

        private const float BSP_OPT3001LIGHT_RANGE_3_MAX = 163.8f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_3_EXP = 2;

        private const float BSP_OPT3001LIGHT_RANGE_4_MAX = 327.6f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_4_EXP = 3;

        private const float BSP_OPT3001LIGHT_RANGE_5_MAX = 655.2f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_5_EXP = 4;

        private const float BSP_OPT3001LIGHT_RANGE_6_MAX = 1310.4f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_6_EXP = 5;

        private const float BSP_OPT3001LIGHT_RANGE_7_MAX = 2620.8f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_7_EXP = 6;

        private const float BSP_OPT3001LIGHT_RANGE_8_MAX = 5241.6f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_8_EXP = 7;

        private const float BSP_OPT3001LIGHT_RANGE_9_MAX = 10483.2f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_9_EXP = 8;

        private const float BSP_OPT3001LIGHT_RANGE_10_MAX = 20966.4f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_10_EXP = 9;

        private const float BSP_OPT3001LIGHT_RANGE_11_MAX = 41932.8f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_11_EXP = 10;

        private const float BSP_OPT3001LIGHT_RANGE_12_MAX = 83865.6f;
        private const sbyte BSP_OPT3001LIGHT_RANGE_12_EXP = 11;
        private const sbyte BSP_OPT3001LIGHT_RANGE_13_EXP = 12;
        public override double DataRawToReal(int raw, params object[] arguments)
        {
            return GetLuxWithRawValue(raw);
        }

        private double GetLuxWithRawValue(int rawSensorValue)
        {
            // Only the low sixteen bits are read. Example: raw 0x3123 gives exponent 3 and
            // mantissa 0x123 = 291, so 0.01 × 8 × 291 = 23.28.
            double exponent = (rawSensorValue & 0xF000) >> 12;
            double SensorData = (rawSensorValue & 0xFFF);

            return 0.01 * Math.Pow(2, exponent) * SensorData;
        }

        public override int DataRealToRaw(double real, params object[] arguments)
        {
            sbyte exponent = 0;
            ushort remainder = 0;

            // The range tests are separate ifs, but their bounds do not overlap, so at most one of
            // them sets the exponent; a value below 0 or above 167731.2 keeps exponent 0.
            if ((real >= BSP_OPT3001LIGHT_RANGE_1_MIN) && (real <= BSP_OPT3001LIGHT_RANGE_1_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_1_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_1_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_2_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_2_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_2_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_3_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_3_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_3_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_4_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_4_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_4_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_5_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_5_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_5_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_6_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_6_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_6_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_7_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_7_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_7_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_8_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_8_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_8_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_9_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_9_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_9_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_10_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_10_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_10_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_11_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_11_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_11_MAX) && (real <= BSP_OPT3001LIGHT_RANGE_12_MAX))
            {
                exponent = BSP_OPT3001LIGHT_RANGE_12_EXP;
            }
            if ((real > BSP_OPT3001LIGHT_RANGE_12_MAX) && (real <= BSP_OPT3001LIGHT_MAX_REAL))
            {
                // Values above 83865.6 and up to 167731.2 use exponent 12.
                exponent = 12;
            }

            // The division is cut down to a whole step, so an encoding can lose up to one step:
            // 300.05 picks exponent 3, and 300.05 / 0.08 = 3750.6 becomes 3750, which decodes back
            // to 300.
            remainder =
                (ushort)(real / (0.01 * Math.Pow(2, exponent)));

            // Example: 100 falls in 81.9–163.8, so it gets exponent 2 and mantissa 100 / 0.04 =
            // 2500, which gives (2 << 12) | 2500 = 10692 and decodes back to 100.
            int rawSensorValue =
                ((exponent << 12) & 0x0F000) |
                (int)(remainder & 0x0FFF);

            return rawSensorValue;
        }

        public override double StatsRawToReal(int raw, params object[] arguments)
        {
            // Statistics values use the same exponent and mantissa layout; the caller's arguments
            // are replaced by an empty array, which the decoding does not read.
            return DataRawToReal(raw, new object[] { });
        }

        #region Public Static Properties
        public static IXfer Shared => NorsaFen.Current.GetInstance<LightXfer1>();
        #endregion
    }
}
