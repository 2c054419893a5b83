/*
 * Computes a dew point from a Celsius temperature and a relative humidity percentage passed as the
 * first two arguments, and ignores the raw value.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RXWTHDewPointXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        // arguments[0] is the temperature value in celsius.
        // arguments[1] is the relative humidity percentage.
        double temperatureCelsius = (double)arguments[0];
        // Both arguments must be boxed doubles, because unboxing a float or an int here throws
        // InvalidCastException.
        double relativeHumidity = (double)arguments[1];
        
        // Near-zero humidity returns -273 and skips the log of zero; humidity above 100 clamps the
        // dew point to the air temperature.
        if (relativeHumidity < 0.000001) {
            return -273;
        }
        
        if (relativeHumidity > 100) {
            return temperatureCelsius;
        }
        
        // The saturated vapor pressure uses a Magnus-type exponent, and the dew point line then
        // inverts it from the log of the actual vapor pressure.
        double saturatedVaporPressure = 6.1078 * Math.Pow(10, ((temperatureCelsius * 7.5) / (temperatureCelsius + 237.3)));
        double actualVaporPressure = ((relativeHumidity * saturatedVaporPressure) / 100);
        
        double dp = (-430.22 + (237.7 * Math.Log(actualVaporPressure))) / ( -Math.Log(actualVaporPressure) + 19.08);
        
        return dp;
    }
}
