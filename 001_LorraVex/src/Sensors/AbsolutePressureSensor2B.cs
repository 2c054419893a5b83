/*
 * Converts raw readings from an external absolute pressure sensor into pressure values, with
 * -888.888 passed along as the no-data sentinel. The calibrated overloads evaluate a six-term
 * second-order polynomial in raw count and temperature, then run the result through the SI unit
 * conversion. The differential overload calls the single-value overload twice and returns the
 * magnitude of the difference.
 */
namespace LorraVex.Sensors;

/// <summary>
/// AD class for 2B Absolute Pressure (external) Sensors
/// </summary>
public class AbsolutePressureSensor2B : DeviceSensors
{
    /// <summary>
    /// Raw count the device reports instead of a reading; each int-based Xfer maps it to the
    /// -888.888 sentinel.
    /// </summary>
    private const int kRAW_SENSOR_ERROR = 65534;

    /// <summary>
    /// Default constructor 
    /// </summary>
    public AbsolutePressureSensor2B() : base(null, 3, 43)
    {
        DisplayPattern = "###.##";

        Units = "kpa";
        USUnits = "psi";
        SIUnits = "kpa";

        Unit = LorraVex.Utilities.Units.Pressure;
    }

    public AbsolutePressureSensor2B(LorraVex.Logs.ILogger logger, int decimalPlaces) : base(logger, decimalPlaces, 43)
    {
        DisplayPattern = "###.##";

        Units = "kpa";
        USUnits = "psi";
        SIUnits = "kpa";

        Unit = LorraVex.Utilities.Units.Pressure;
    }

    public override DeviceSensors Clone()
    {
        AbsolutePressureSensor2B clone = new AbsolutePressureSensor2B();
        CloneData(clone);
        return (clone);
    }
    public override double Xfer(double[] rawData, Devices.Properties.DynamicProperty calibration)
    {
        // Through dynamic, coefficients is resolved at runtime, so a calibration object without
        // that member throws rather than failing to compile.
        dynamic cal = calibration;

        if (cal == null)
        {
            return -888.888;
        }
        // rawData must hold at least two entries: temperature first, raw channel second.
        if ((cal.coefficients.Length < 6) || (rawData[0] == -888.888))
        {
            return -888.888;   //no data or low coefficicents length
        }

        double tempC = rawData[0];  //First index is temperature (Celsuis)
        double chl = rawData[1];  //Second index is raw (channel 1)

        //2nd order polynomial in raw value and temperature
        double result = cal.coefficients[0] + cal.coefficients[1] * chl + cal.coefficients[2] * tempC +
            cal.coefficients[3] * chl * chl + cal.coefficients[4] * tempC * tempC +
            cal.coefficients[5] * chl * tempC;

        result = ConvertToSIUnits(result);

        return result;
    }

    public override double Xfer(int[] rawData, bool convertUnits)
    {
        if (rawData[0] == kRAW_SENSOR_ERROR)
        {
            return -888.888;
        }

        // Any other count is returned as is, unscaled.
        return rawData[0];
    }

    public override double Xfer(int value, double tempC, float[] coeffArray )
    {
        if( value == -888 || value == kRAW_SENSOR_ERROR )
        {
            return -888.888;
        }
        // Coefficient order differs from the dynamic overload: index 1 multiplies temperature and
        // index 2 the raw value.
        double gageFs = (coeffArray[ 0 ] + ( coeffArray[ 1 ] * tempC ) + ( coeffArray[ 2 ] * value ) +
            ( coeffArray[ 3 ] * tempC * tempC ) + ( coeffArray[ 4 ] * value * value ) +
            ( coeffArray[ 5 ] * tempC * value ) );
        return ConvertToSIUnits( gageFs );
    }

    internal override double Xfer(int rawData , double tempC , float[] coeffArray , int avgRawValue )
    {
        if( rawData == kRAW_SENSOR_ERROR )
        {
            return -888.888;
        }

        double avgSample = Xfer( avgRawValue , tempC , coeffArray );

        // With an average of 1000 and a raw count of 200, this is 800, and the result is |P(800) -
        // P(1000)|.
        var baroRawValue = avgRawValue - rawData;

        return Math.Abs( Xfer( baroRawValue , tempC , coeffArray ) - avgSample );
    }

    public override double ConvertToUSUnits(double inputValue)
    {
        // Exact equality works because the sentinel is always the same literal, never computed.
        if (inputValue == -888.888)
        {
            return -888.888;
        }

        return Unit.ToUS(inputValue, true);
    }

    public override double ConvertToSIUnits(double inputValue)
    {
        if (inputValue == -888.888)
        {
            return -888.888;
        }

        return Unit.ToSI(inputValue, true);
    }
}
