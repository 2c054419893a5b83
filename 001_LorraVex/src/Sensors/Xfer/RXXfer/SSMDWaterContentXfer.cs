/*
 * Converts a raw count, or a pre-calibrated value, to water content with an eighth-order
 * polynomial. Water content maps back to a count through a separate tenth-order fitted polynomial,
 * rounded to the nearest integer.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class SSMDWaterContentXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double wasDataRaw = raw;
        
        // arguments[0] may hold pre-calibrated data; its first value replaces the raw value when present.
        if (arguments.Length > 0 && arguments[0] is float[] preCalArray)
        {
            wasDataRaw = preCalArray[0];
        }
        
        // At raw 0 only the constant term remains, so the result is -0.4737095406.
        return -3.040672325E-27 * Math.Pow(wasDataRaw, 8) + 5.35006843E-23 * Math.Pow(wasDataRaw, 7) +
               -3.919753656E-19 * Math.Pow(wasDataRaw, 6) + 1.552292472E-15 * Math.Pow(wasDataRaw, 5) + 
               -3.618073281E-12 * Math.Pow(wasDataRaw, 4) + 5.102514553E-09 * Math.Pow(wasDataRaw, 3) + 
               -4.35720783E-06 * Math.Pow(wasDataRaw, 2) + 0.002315001501 * wasDataRaw + -0.4737095406;
    }
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        // This is a fit of its own and not an algebraic inverse of the polynomial above. At real 0
        // only the constant is left, and Math.Round(411.25) gives 411.
        return (int) Math.Round(2491212.88231375 * Math.Pow(real, 10) + -3890230.16084161 * Math.Pow(real, 9) +
                                306438.21326667900 * Math.Pow(real, 8) + 1931358.897827970 * Math.Pow(real, 7) +
                                -497934.871696380 * Math.Pow(real, 6) + -365077.05422922600 * Math.Pow(real, 5) +
                                78067.652516437 * Math.Pow(real, 4) + 35395.1496264170 * Math.Pow(real, 3) +
                                2951.36038624897 * Math.Pow(real, 2) + 1534.09513603814 * real +
                                411.25183726998900);
    }
}
