/*
 * Turns a raw differential-pressure word into a value run through Unit's SI conversion, mapping a
 * fixed error word to -888.888. Both Xfer overloads make that error check, and the array form
 * reinterprets the 32-bit integer as a float before converting.
 */
using LorraVex.Devices.Properties;
using LorraVex.Utilities;
using System;
using LorraVex.Logs;

namespace LorraVex.Sensors;

public class DifferentialPressureSensor2A : DeviceSensors
{
    // Error codes for xfer function
    private const uint kRAW_SENSOR_ERROR = 0xC45E3852;

    public DifferentialPressureSensor2A() : 
        base(null, 3, (byte)SensorId.SENID_DIFF_PRESSURE_42)
    {
        DisplayPattern = "###.##";
        Units = "kpa";
        USUnits = "psi";
        SIUnits = "kpa";
        Unit = LorraVex.Utilities.Units.Pressure;
    }

    public DifferentialPressureSensor2A(ILogger logger, int decimalPlaces) : 
        base(logger, decimalPlaces, (byte)SensorId.SENID_DIFF_PRESSURE_42)
    {
        DisplayPattern = "###.##";
        Units = "kpa";
        USUnits = "psi";
        SIUnits = "kpa";
        Unit = LorraVex.Utilities.Units.Pressure;
    }

    public override DeviceSensors Clone()
    {
        var ds = new DifferentialPressureSensor2A();

        CloneData(ds);

        return ds;
    }

    public override double Xfer(int[] rawData, bool convertUnits)
    {
        // Only rawData[0] is read; the uint error constant needs an unchecked cast to int because
        // its high bit is set.
        if (rawData[0] == unchecked((int)kRAW_SENSOR_ERROR))
        {
            return (-888.888);
        }

        var psi = BitConverter.ToSingle(BitConverter.GetBytes(rawData[0]), 0);

        // The conversion is applied whatever convertUnits says, and the result is narrowed back to
        // float.
        psi = (float)ConvertToSIUnits(psi);

        return psi;
    }

    //Override to make calcuated channels work. (Nothing to do here as this already
    //returns converted values in kpa)
    public override double Xfer(int rawData, double avgValue)
    {
        if (rawData == unchecked((int)kRAW_SENSOR_ERROR))
        {
            return (-888.888);
        }

        // Wraps the word in a one-element array for the array overload; avgValue is not used.
        return Xfer(new int[] { rawData });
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
