/*
 * Decodes a light sensor's 16-bit exponent-and-mantissa word into lux, optionally divided by
 * 10.76396 for the US unit, while the single-int Xfer overload instead reads the word as float
 * bits.
 */
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class LightSensor30 : DeviceSensors, ISensorInterface
{
    private readonly double FullRaw = Math.Pow(2, 16);
    private readonly double[] ParamValues = { 10000, double.PositiveInfinity };

    public LightSensor30() : 
        base(null, 3, (byte)SensorId.SENID_LIGHT_48)
    {
        DisplayPattern = "###";
        Units = "lux";
        USUnits = "lum";
        SIUnits = "lux";
        Unit = LorraVex.Utilities.Units.Light;
    }

    public LightSensor30(ILogger logger, int decimalPlaces) : 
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
        var ds = new LightSensor30();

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
        // Bits 12-15 give a power-of-two exponent and bits 0-11 the mantissa; e.g. 0x3123 gives
        // exponent 3 and mantissa 291, so 0.01 * 8 * 291 = 23.28 lux. Bits above 15 are masked
        // away.
        var newExpValue = (rawSensorValue & 0xF000) >> 12;
        var newRawValue = rawSensorValue & 0x0FFF;
        return 0.01 * Math.Pow(2, newExpValue) * newRawValue;
    }

    public override double ConvertToUSUnits(double luxInputValue)
    {
        // ConvertToSIUnits multiplies by the same factor, so the two are inverses.
        return luxInputValue / 10.76396;
    }

    public override double ConvertToSIUnits(double lumFtinputValue)
    {
        return lumFtinputValue * 10.76396;
    }

    public override double Xfer(int rawData, double avgValue)
    {
        // Unlike the array overload, this reads the integer's bits as a 32-bit float; avgValue is
        // not used.
        return BitConverter.ToSingle(BitConverter.GetBytes(rawData), 0);
    }
}
