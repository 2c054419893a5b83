using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class MVSensor3F : DeviceSensors, ISensorInterface
{
    /// <summary>
    /// FullRaw is not referenced by either transfer function.
    /// </summary>
    private readonly double FullRaw = Math.Pow(2, 16);
    private readonly double VRef = 2.048; //(Ref Volt used internally by imcp3424)
    private readonly double Gain = 4.0; //(Internal Gain)
    private readonly double BitDepth = 16; //(16 bit conversion)
    private readonly double VtomV = 1000.0;
    private readonly double RawOffset = 32768.0; //2^16/2

    /// <summary>
    /// Constructor to establish a default state for the class.
    /// </summary>
    public MVSensor3F() : 
        base(null, 2, (byte)SensorId.SENID_MILLIVOLT_63)
    {
        DisplayPattern = "###.##";
        Units = "mv";
        USUnits = "mv";
        SIUnits = "mv";
        Unit = LorraVex.Utilities.Units.Millivolts;
    }

    /// <summary>
    /// Constructor to take in a logger instance, and a count of decimal places.
    /// 
    /// This constructure allows the count of decimal places to be overridden for 
    /// more accurate xfer results.
    /// </summary>
    /// <param name="logger">The logger instance to use.</param>
    /// <param name="decimalPlaces">The count of decimals to be stored in the value.</param>
    public MVSensor3F(ILogger logger, int decimalPlaces) : 
        base(logger, decimalPlaces, (byte)SensorId.SENID_MILLIVOLT_63)
    {
        DisplayPattern = "###.##";
        Units = "mv";
        USUnits = "mv";
        SIUnits = "mv";
        Unit = LorraVex.Utilities.Units.Millivolts;
    }

    public override DeviceSensors Clone()
    {
        var ds = new MVSensor3F();

        CloneData(ds);

        return ds;
    }

    public override double Xfer(int[] rawData, bool convertUnits)
    {
        // This is a signed 16-bit conversion centred on 32768. It scales by VRef / Gain over the
        // 32767 positive codes, then converts to mV. For example, a raw value of 49151 gives 16383
        // × 0.512 / 32767 × 1000 ≈ 256 mV.
        return ((rawData[0] - RawOffset) * 
            VRef / Gain / 
            (Math.Pow(2, BitDepth - 1) - 1) * 
            VtomV);
    }

    /// <summary>
    /// This is the inverse of Xfer. The int cast truncates toward zero, so a reverse and then
    /// forward pass can land one code lower.
    /// </summary>
    public override int ReverseXferFunction(double rawSensorValue)
    {
        return (int)(((rawSensorValue / VtomV)) *
            (Math.Pow(2, BitDepth - 1) - 1) *
            Gain / VRef + RawOffset);
    }
}
