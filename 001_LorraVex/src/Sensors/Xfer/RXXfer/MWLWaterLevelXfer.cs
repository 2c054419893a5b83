namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// Level = pressure × 1000 / (9.80665 × rho) + offset. Example: 9.80665 with rho 1000 gives 1 +
/// offset.
/// </summary>
public class MWLWaterLevelXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double pressurePaDiff = (double)arguments[0];
        double waterTemperature = (double)arguments[1];
        double waterLevelOffset = (double)arguments[2];
        double waterDensity = (double)arguments[3];

        double rho;
        // A density of 0 or less means none was supplied, so it is derived from temperature; at 0
        // °C the formula gives 999.83952.
        if (waterDensity > 0)
        {
            rho = waterDensity;
        }
        else
        {
            rho = (999.83952 + 16.945176 * waterTemperature - 0.0079870401 * Math.Pow(waterTemperature, 2)
                - 46.170461E-6 * Math.Pow(waterTemperature, 3)
                + 0.10556302E-6 * Math.Pow(waterTemperature, 4)
                - 0.00028054253E-6 * Math.Pow(waterTemperature, 5)) / (1 + 0.01687985 * waterTemperature);
        }
        return (pressurePaDiff * 1000) / (9.80665 * rho) + waterLevelOffset;
      
    }

    /// <summary>
    /// Returns the pressure for a level, truncated to int, using the same density rule as
    /// DataRawToReal.
    /// </summary>
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double waterLevelSi = real;
        double waterTemperature = (double)arguments[0];
        double waterLevelOffset = (double)arguments[1];
        double waterDensity = (double)arguments[2];

        // This conversion is only used when sending data (which is coming as DataRaw normally) to the device.
        // This is normally done when writing a deployment.  This means we don't need to use pressure for level
        // However, the deployment code will use waterTemperature and waterDensity.
        //
        // Use waterDensity if it is provided by the device.
        double rho;
        if (waterDensity > 0)
        {
            rho = waterDensity;
        }
        else
        {
            rho = (999.83952 + 16.945176 * waterTemperature - 0.0079870401 * Math.Pow(waterTemperature, 2)
                - 46.170461E-6 * Math.Pow(waterTemperature, 3)
                + 0.10556302E-6 * Math.Pow(waterTemperature, 4)
                - 0.00028054253E-6 * Math.Pow(waterTemperature, 5)) / (1 + 0.01687985 * waterTemperature);
        }

        double pressureDiff = waterLevelSi - waterLevelOffset;

        return (int)(9.80665 * rho * pressureDiff / 1000.0);
    }
}
