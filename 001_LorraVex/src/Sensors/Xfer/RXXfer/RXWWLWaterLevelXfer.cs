/*
 * Converts between a differential pressure and a head value. DataRawToReal divides the pressure by
 * gravity times water density and adds the atmospheric value; DataRealToRaw subtracts that value
 * and multiplies back. Density is either supplied directly or estimated from water temperature
 * with a fifth-order polynomial.
 */
namespace LorraVex.Sensors.Xfer.RXXfer;

public class RXWWLWaterLevelXfer : BaseXfer
{
    public override double DataRawToReal(int raw, params object[] arguments)
    {
        // The raw parameter is not used and the pressure comes from arguments[0]; all four
        // arguments must be boxed doubles.
        double diffPressure = (double) arguments[0];
        double waterTemp = (double) arguments[1];
        double atmPressure = (double) arguments[2];
        double waterOrSewage = (double) arguments[3];
        
        double localWaterDensity;
        
        // A positive fourth argument is used as the density itself. Zero or a negative value falls
        // back to the temperature polynomial, which gives about 999.84 at 0 degrees.
        if (waterOrSewage > 0)
        {
            localWaterDensity = waterOrSewage;
        }
        else
        {
            localWaterDensity = (999.83952 + 16.945176 * waterTemp - (0.0079870401 * Math.Pow(waterTemp, 2)) 
                - (0.000046170461 * Math.Pow(waterTemp, 3)) + (0.00000010556302 * Math.Pow(waterTemp, 4)) 
                - (0.00000000028054253 * Math.Pow(waterTemp, 5))) / (1.0 + 0.016879850 * waterTemp);
        }

        // For example, diffPressure 9.80665 with density 1000 and atmPressure 0 gives 9806.65 /
        // 9806.65 = 1.
        double waterPressure = diffPressure * 1000 / (9.80665 * localWaterDensity) + atmPressure;
        
        return (waterPressure);
    }
    public override int DataRealToRaw(double real, params object[] arguments)
    {
        double dataRaw = real;
        
        // The arguments shift by one here: temperature, atmospheric value and density, with no
        // pressure entry.
        double waterTemp = (double) arguments[0];
        double atmPressure = (double)  arguments[1];
        double waterOrSewage = (double) arguments[2];
        
        double localWaterDensity;
        
        if (waterOrSewage > 0)
        {
            localWaterDensity = waterOrSewage;
        }
        else
        {
            localWaterDensity = (999.83952 + 16.945176 * waterTemp - (0.0079870401 * Math.Pow(waterTemp, 2)) 
                - (0.000046170461 * Math.Pow(waterTemp, 3)) + (0.00000010556302 * Math.Pow(waterTemp, 4)) 
                - (0.00000000028054253 * Math.Pow(waterTemp, 5))) / (1.0 + 0.016879850 * waterTemp);
        }
        
        double diffPressure = dataRaw - atmPressure;
        // The int cast truncates toward zero rather than rounding.
        return (int) (9.80665 * localWaterDensity * diffPressure / 1000);
    }
}
