using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class DewPointSensor60 : DeviceSensors, ISensorInterface
{
    
    public DewPointSensor60() : base(null, 3, (byte)96)
    {
        DisplayPattern = "###.##";
        Units = "°C";
        USUnits = "°F";
        SIUnits = "°C";
        SensorName = "Dew Point";
        Unit = LorraVex.Utilities.Units.Temperature;
    }

    public DewPointSensor60(ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, (byte)96)
    {
        DisplayPattern = "###.##";
        Units = "°C";
        USUnits = "°F";
        SIUnits = "°C";
        SensorName = "Dew Point";
        Unit = LorraVex.Utilities.Units.Temperature;
    }

    /// <summary>
    /// The parameterless constructor always sets the decimal places to 3 and leaves the logger
    /// null, so Unit is copied before CloneData runs.
    /// </summary>
    public override DeviceSensors Clone()
    {
        DewPointSensor60 ds = new DewPointSensor60();
        ds.Unit = Unit;
        CloneData(ds);

        return ds;
    }

    public override double ConvertToSIUnits(double inputValue)
    {
        return Unit.ToSI(inputValue, true);
    }

    public override double ConvertToUSUnits(double inputValue)
    {
        return Unit.ToUS(inputValue, true);
    }

    /// <summary>
    /// A derived value read from the logger arrives as the bit pattern of a 32-bit float, so only
    /// rawData[0] is reinterpreted; convertUnits has no effect.
    /// </summary>
    public override double Xfer(int[] rawData, bool convertUnits)
    {
        return BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);
    }

    /// <summary>
    /// realData[0] is the air temperature in °C and realData[1] is the relative humidity in
    /// percent. Both must be present, or indexing throws.
    /// </summary>
    public override double Xfer(double[] realData, DynamicProperty calibration)
    {
        var t = realData[0];
        var rh = realData[1];

        const double a = 7.5;
        const double b = 237.3;

        const double tiny = 0.000001;
        const double MissingValue = -273;

        // Check the inputs
        if (rh < tiny)
            // cannnot resolve RH to better than 1E-6
            return (MissingValue);
        else if (rh >= 100)
            // RH is at saturation (or above), so Td = T
            return (t);

        // Saturation vapour pressure in hPa from the Magnus form with a = 7.5, b = 237.3. At t =
        // 20, 10^(150/257.3) ≈ 3.83, so sat_vp ≈ 23.4.
        var sat_vp = 6.1078 * Math.Pow(10, ((t * a) / (t + b)));
        var act_vp = (rh * sat_vp) / 100;
        // Inverts the vapour pressure back to a temperature. At t = 20 and rh = 50, act_vp ≈ 11.7,
        // num ≈ 154.6, den ≈ 16.62, giving a dew point of about 9.3 °C.
        var num = (-430.22 + 237.7 * Math.Log(act_vp));
        var den = (-Math.Log(act_vp) + 19.08);
        var dp = num / den;

        return dp;
    }
}
