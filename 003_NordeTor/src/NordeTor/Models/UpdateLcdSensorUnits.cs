/*
 * Carries LCD sensor units text given at construction.
 */
namespace NordeTor.UI.Models;

public class UpdateLcdSensorUnits
{
    public string LCDSensorUnits { get; set; }

    public UpdateLcdSensorUnits(string lCDSensorUnits)
    {
        LCDSensorUnits = lCDSensorUnits;
    }
}
