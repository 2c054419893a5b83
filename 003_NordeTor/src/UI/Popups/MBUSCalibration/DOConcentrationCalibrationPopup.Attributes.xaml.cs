using Syncfusion.Maui.Inputs;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Button = Microsoft.Maui.Controls.Button;

namespace NordeTor.UI.Popups.MBUSCalibration;

/// <summary>
/// Dissolved Oxygen (Concentration) MBUS Calibration Popup.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DOConcentrationCalibrationPopup : ContentPage
{
}
