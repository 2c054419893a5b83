namespace NordeTor.UI.Popups;

public partial class WaterParametersPopup : Microsoft.Maui.Controls.ContentPage
{
}
