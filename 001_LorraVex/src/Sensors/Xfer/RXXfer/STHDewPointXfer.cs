namespace LorraVex.Sensors.Xfer.RXXfer;

/// <summary>
/// Same dew point calculation as RXWTHDewPointXfer. Changes should be kept in step between the two.
/// </summary>
public class STHDewPointXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        /*!
         * Calulates the Dew Point Temperature
         * @param temp Temperature in Celcius
         * @param humid Humidity in Percent
         * @return Dew Point in Celsius
         */
        
        // arguments[0] is the temperature value in celsius.
        // arguments[1] is the relative humidity percentage.
        double temperatureCelsius = (double)arguments[0];
        double relativeHumidity = (double)arguments[1];
        
        // Near-zero humidity returns a -273 floor instead of calling the logarithm on zero.
        if (relativeHumidity < 0.000001) {
            return -273;
        }
        
        if (relativeHumidity > 100) {
            return temperatureCelsius;
        }
        
        double saturatedVaporPressure = 6.1078 * Math.Pow(10, ((temperatureCelsius * 7.5) / (temperatureCelsius + 237.3)));
        double actualVaporPressure = ((relativeHumidity * saturatedVaporPressure) / 100);
        
        double dp = (-430.22 + (237.7 * Math.Log(actualVaporPressure))) / ( -Math.Log(actualVaporPressure) + 19.08);
        
        return dp;
    }
}
