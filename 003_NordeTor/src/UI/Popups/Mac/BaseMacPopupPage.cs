/*
 * Gives Mac popup pages a settable expected width and height, defaulting to 500 by 220.
 */
namespace NordeTor.UI.Popups.Mac;

public class BaseMacPopupPage : ContentPage
{
    public double ExpectedHeight { get; set; }
    public double ExpectedWidth { get; set; }

    public BaseMacPopupPage()
    {
        ExpectedWidth = 500;
        ExpectedHeight = 220;
    }
}
