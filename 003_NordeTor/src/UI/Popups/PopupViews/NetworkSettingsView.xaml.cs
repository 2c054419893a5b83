/*
 * Code-behind for a content view that only loads its XAML layout.
 */
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.PopupViews;

public partial class NetworkSettingsView : ContentView
{
    public NetworkSettingsView()
    {
        // Builds the controls declared in the paired XAML markup.
        this.InitializeComponent();
    }
}
