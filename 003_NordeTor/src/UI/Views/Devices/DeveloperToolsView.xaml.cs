/*
 * A MAUI content view that builds its layout from XAML when constructed.
 */
namespace NordeTor.UI.Views.Devices;

public partial class DeveloperToolsView : Microsoft.Maui.Controls.ContentView
{
    /// <summary>
    /// Null whenever BindingContext is unset or holds another type, since `as` never throws.
    /// </summary>
    private NordeTor.UI.ViewModels.Devices.DeveloperToolsViewModel? DeveloperToolsViewModel => BindingContext as NordeTor.UI.ViewModels.Devices.DeveloperToolsViewModel;

    public DeveloperToolsView()
    {
        InitializeComponent();
    }
}
