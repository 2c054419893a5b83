/*
 * Carries the LCD raw pulse sensor units text, supplied through the constructor.
 */
namespace NordeTor.UI.Models;

public class UpdateLcdRawPulseSensorUnits
{
    public string LcdRawPulseSensorUnits { get; set; }

    public UpdateLcdRawPulseSensorUnits(string lcdRawPulseSensorUnits)
    {
        LcdRawPulseSensorUnits = lcdRawPulseSensorUnits;
    }
}
