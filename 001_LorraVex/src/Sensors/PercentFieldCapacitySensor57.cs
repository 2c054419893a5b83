/*
 * Derives percent field capacity from a measured value and a calibration value, and decodes stored
 * readings whose integer bits hold a float; the unit strings are percent in every system.
 */
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class PercentFieldCapacitySensor57 : DeviceSensors, ISensorInterface
{
    public PercentFieldCapacitySensor57() : base(null, 1, (byte)87)
    {
        DisplayPattern = "###.#";
        Units = "%";
        USUnits = "%";
        SIUnits = "%";
        Unit = LorraVex.Utilities.Units.PercentFieldCapacity;
    }

    public PercentFieldCapacitySensor57(ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, (byte)87)
    {
        DisplayPattern = "###.#";
        Units = "%";
        USUnits = "%";
        SIUnits = "%";
        Unit = LorraVex.Utilities.Units.PercentFieldCapacity;
    }

    public override DeviceSensors Clone()
    {
        var ds = new PercentFieldCapacitySensor57();

        CloneData(ds);

        return ds;
    }

    public override double Xfer(double[] rawData, DynamicProperty calibration)
    {
        // Ratio of rawData[0] to rawData[1] as a percent, e.g. 450 / 500 * 100 = 90; the
        // calibration argument is not read.
        double xfer = (rawData[0] / rawData[1]) * 100; // Percent field capacity = measured frequency divided by cal frequency multiplied by 100%.
        // Clamped to 0..200. A zero rawData[1] gives an infinity that clamps to 0 or 200, but 0/0
        // gives NaN, which passes both tests unchanged.
        if (xfer < 0)
            xfer = 0;
        else if (xfer > 200)
            xfer = 200;

        return xfer;
    }

    public override double Xfer(int[] rawData, bool convertUnits)
    {
        return BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
    }

    public override double ConvertToUSUnits(double inputValue)
    {
        return Unit.ToUS(inputValue, true);
    }

    public override double ConvertToSIUnits(double inputValue)
    {
        return Unit.ToSI(inputValue, true);
    }
}
