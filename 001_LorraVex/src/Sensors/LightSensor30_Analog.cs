/*
 * Converts a light sensor's 16-bit reading to and from lux. The forward path splits the word into
 * a 4-bit exponent and a 12-bit mantissa and scales 0.01 * 2^exponent * mantissa, with optional
 * division by 10.76396 for the US unit. ReverseXferFunction walks thirteen range ceilings to pick
 * the smallest exponent that can hold a lux value, then packs exponent and mantissa back into one
 * word. The single-int Xfer forwards to the one-argument overload rather than decoding float bits.
 */
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class LightSensor30_Analog : DeviceSensors, ISensorInterface
{
    #region Private Constants

    private const float BSP_OPT3001LIGHT_MIN_REAL = 0.0f;

    /// <summary>
    /// Same value as the range-13 ceiling, 0.01 * 4096 * 4095, about 167731.2 lux.
    /// </summary>
    const float BSP_OPT3001LIGHT_MAX_REAL = (0.01f * (1 << 12) * ((1 << 12) - 1));

    /* Light range 1 */
    const float BSP_OPT3001LIGHT_RANGE_1_MIN = (0.0f);
    /// <summary>
    /// Each ceiling is 0.01 * 2^exp * 4095, the largest lux a full 12-bit mantissa reaches at that
    /// exponent: 40.95 here, 81.9 for range 2, doubling up to range 13.
    /// </summary>
    const float BSP_OPT3001LIGHT_RANGE_1_MAX = (0.01f * (1 << 0) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_1_EXP = (0);

    /* Light range 2 */
    const float BSP_OPT3001LIGHT_RANGE_2_MAX = (0.01f * (1 << 1) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_2_EXP = (1);

    /* Light range 3 */
    const float BSP_OPT3001LIGHT_RANGE_3_MAX = (0.01f * (1 << 2) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_3_EXP = (2);

    /* Light range 4 */
    const float BSP_OPT3001LIGHT_RANGE_4_MAX = (0.01f * (1 << 3) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_4_EXP = (3);

    /* Light range 5 */
    const float BSP_OPT3001LIGHT_RANGE_5_MAX = (0.01f * (1 << 4) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_5_EXP = (4);

    /* Light range 6 */
    const float BSP_OPT3001LIGHT_RANGE_6_MAX = (0.01f * (1 << 5) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_6_EXP = (5);

    /* Light range 7 */
    const float BSP_OPT3001LIGHT_RANGE_7_MAX = (0.01f * (1 << 6) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_7_EXP = (6);

    /* Light range 8 */
    const float BSP_OPT3001LIGHT_RANGE_8_MAX = (0.01f * (1 << 7) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_8_EXP = (7);

    /* Light range 9 */
    const float BSP_OPT3001LIGHT_RANGE_9_MAX = (0.01f * (1 << 8) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_9_EXP = (8);

    /* Light range 10 */
    const float BSP_OPT3001LIGHT_RANGE_10_MAX = (0.01f * (1 << 9) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_10_EXP = (9);

    /* Light range 11 */
    const float BSP_OPT3001LIGHT_RANGE_11_MAX = (0.01f * (1 << 10) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_11_EXP = (10);

    /* Light range 12 */
    const float BSP_OPT3001LIGHT_RANGE_12_MAX = (0.01f * (1 << 11) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_12_EXP = (11);

    /* Light range 13 */
    const float BSP_OPT3001LIGHT_RANGE_13_MAX = (0.01f * (1 << 12) * ((1 << 12) - 1));
    const sbyte BSP_OPT3001LIGHT_RANGE_13_EXP = (12);

    #endregion Private Constants


    private readonly double FullRaw = Math.Pow(2, 16);
    private readonly double[] ParamValues = { 10000, double.PositiveInfinity };

    /// <summary>
    /// Initializes a new instance of the <see cref="LightSensor30_Analog"/> class.
    /// </summary>
    public LightSensor30_Analog() :
        base(null, 3, (byte)SensorId.SENID_LIGHT_48)
    {
        // Display settings are the same in both constructors; only the logger and decimal places
        // passed to the base differ (no logger and 3 here).
        DisplayPattern = "###";
        Units = "lux";
        USUnits = "lum";
        SIUnits = "lux";
        Unit = LorraVex.Utilities.Units.Light;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="LightSensor30_Analog"/> class.
    /// </summary>
    /// <param name="logger">
    /// The logger instance to use.
    /// </param>
    /// <param name="decimalPlaces">
    /// The count of decimals to be stored in the value.
    /// Note: this constructor allows the count of decimal places to be overridden for more accurate xfer results.
    /// </param>
    public LightSensor30_Analog(ILogger logger, int decimalPlaces) :
        base(logger, decimalPlaces, (byte)SensorId.SENID_LIGHT_48)
    {
        DisplayPattern = "###";
        Units = "lux";
        USUnits = "lum";
        SIUnits = "lux";
        Unit = LorraVex.Utilities.Units.Light;
    }

    public override DeviceSensors Clone()
    {
        // Clone starts from a default-constructed instance, so its logger is null and its decimal
        // places are 3 before CloneData runs on it.
        var ds = new LightSensor30_Analog();

        CloneData(ds);

        return ds;
    }

    public override double Xfer(int[] rawData, bool convertUnits)
    {
        var luxValue = getLuxWithRawValue(rawData[0]);

        if (convertUnits)
        {
            luxValue = ConvertToUSUnits(luxValue);
        }

        return luxValue;
    }

    private double getLuxWithRawValue(int rawSensorValue)
    {
        // This decode is what the reverse path undoes: e.g. 0x29C4 gives exponent 2 and mantissa
        // 2500, so 0.01 * 4 * 2500 = 100 lux.
        var newExpValue = (rawSensorValue & 0xF000) >> 12;
        var newRawValue = rawSensorValue & 0x0FFF;
        return 0.01 * Math.Pow(2, newExpValue) * newRawValue;
    }

    public override double ConvertToUSUnits(double luxInputValue)
    {
        // ConvertToSIUnits multiplies by the same factor, so the two undo each other.
        return luxInputValue / 10.76396;
    }

    public override double ConvertToSIUnits(double lumFtinputValue)
    {
        return lumFtinputValue * 10.76396;
    }

    public override int ReverseXferFunction(double rawSensorValue)
    {
        // The exponent stays 0 unless a range matches, so negative values and values above about
        // 167731.2 are encoded with exponent 0.
        sbyte LightRange = 0;
        ushort LightValue = 0;

        // The tests are separate ifs, but the ranges do not overlap, so at most one assigns; a
        // value exactly on a ceiling, such as 40.95, takes the lower range because the next test
        // uses >.
        if ((rawSensorValue >= BSP_OPT3001LIGHT_RANGE_1_MIN) && 
            (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_1_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_1_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_1_MAX) &&
            (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_2_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_2_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_2_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_3_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_3_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_3_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_4_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_4_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_4_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_5_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_5_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_5_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_6_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_6_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_6_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_7_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_7_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_7_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_8_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_8_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_8_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_9_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_9_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_9_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_10_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_10_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_10_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_11_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_11_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_11_MAX) &&
          (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_12_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_12_EXP;
        }

        if ((rawSensorValue > BSP_OPT3001LIGHT_RANGE_12_MAX) &&
         (rawSensorValue <= BSP_OPT3001LIGHT_RANGE_13_MAX))
        {
            LightRange = BSP_OPT3001LIGHT_RANGE_13_EXP;
        }

        // Divides by the step of the chosen range; e.g. 100 lux falls in range 3 (81.9 to 163.8),
        // exponent 2, so temp = 100 / 0.04 = 2500.
        var temp = (rawSensorValue / (0.01 * Math.Pow(2, LightRange)));

        // The cast truncates and drops any fraction of a step, so for in-range input, decoding the
        // result gives back at most the input value.
        LightValue = (ushort)temp;

        // Packs the exponent into bits 12-15 and the mantissa into bits 0-11: (2 << 12) | 2500 =
        // 10692, which the decoder turns back into 100 lux. The mask drops mantissa bits beyond
        // 12, which only matters when no range matched.
        int rawValue = ((LightRange << 12) | (0x0FFF & LightValue));

        return rawValue;
    }

    public override double Xfer(int rawData, double avgValue)
    {
        // avgValue is ignored, and the word goes to the one-argument Xfer overload.
        return Xfer(rawData);
    }
}
