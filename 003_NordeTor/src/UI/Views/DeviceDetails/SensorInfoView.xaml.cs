/*
 * A compiled-XAML content view that builds its markup on construction and exposes a developer-mode
 * flag.
 */
#pragma warning disable
namespace NordeTor.UI.Views.DeviceDetails;
[global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
public partial class SensorInfoView : global::Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// Copied once per instance from the preference, so later preference changes aren't reflected
    /// here.
    /// </summary>
    public bool IsDeveloperOptionEnabled { get; set; } = NordeTor.UI.Utilities.Preferences.IsDeveloperModeOn;

    public SensorInfoView()
    {
        InitializeComponent();
    }
}
