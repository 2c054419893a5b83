/*
 * Carries a single float LCD scale value for a series.
 */
namespace NordeTor.UI.Models;

public class UpdateLcdScaleForSeries
{
    public float LcdScale { get; set; }

    public UpdateLcdScaleForSeries(float lcdScale)
    {
        LcdScale = lcdScale;
    }
}
