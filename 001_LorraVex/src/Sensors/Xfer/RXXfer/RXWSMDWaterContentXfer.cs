/*
 * Converts a raw count, or a pre-calibrated value, into a voltage and applies a cubic polynomial
 * to get water content. DataRealToRaw inverts that cubic in closed form back to a 12-bit count.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RXWSMDWaterContentXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        double wasDataRaw = raw;
        
        // arguments[0] may hold pre-calibrated data; its first value replaces the raw value when present.
        if (arguments.Length > 0 && arguments[0] is float[] preCalArray)
        {
            wasDataRaw = preCalArray[0];
        }
        
        // Scales a 12-bit count (0 to 4095) over 2.5 V and then multiplies by 1020, so raw 4095
        // gives 2550.
        double wasVoltage = wasDataRaw * 2.5 / 4095 * 1020;
        
        const double c = -1.92;
        const double b = 0.00669;
        const double a = -0.00000737;
        const double d = 0.00000000297;
        
        double was = ((a * Math.Pow(wasVoltage, 2)) + (d * Math.Pow(wasVoltage, 3))) + (b * wasVoltage) + c;
        
        return was;
    }
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        int wasDataBits = 12;
        
        double cubeRoot = Math.Pow(465.31 * Math.Sqrt(2.16513E+9 * Math.Pow(real, 2) - 1.09135E+9 * real + 1.60141E+8) + 2.16513E+7 * real - 5.45674E+6, (1.0 / 3.0));
        double vin = ((827.16 + 1.98112 * cubeRoot - 33641.3 / cubeRoot) * (Math.Pow(2, wasDataBits) - 1)) / 2.5 / 1020;
        
        // Rounds to the nearest count instead of truncating.
        return (int) Math.Round(vin);
    }
}
