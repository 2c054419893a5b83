/*
 * A MAUI content view that only loads its XAML layout.
 */
namespace NordeTor.UI.Popups.PopupViews;

public partial class HOBOFileDeviceDetailsPopupView : Microsoft.Maui.Controls.ContentView
{
	public HOBOFileDeviceDetailsPopupView()
	{
		// Without this call, the XAML-declared children are never created.
		InitializeComponent();
	}
}
