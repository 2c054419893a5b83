/*
 * Code-behind for a compiled XAML content view; construction only loads its markup.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Popups.PopupViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class DevicePasswordView : ContentView
{
	public DevicePasswordView()
	{
		// Builds the controls declared in the paired XAML file.
		InitializeComponent();
	}
}
