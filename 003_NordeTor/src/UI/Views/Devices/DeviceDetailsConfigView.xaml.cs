/*
 * Code-behind for a MAUI content view whose constructor only builds its XAML-declared layout.
 */
using NordeTor.UI.Controls.Views.Devices;

namespace NordeTor.UI.Views.Devices;

public partial class DeviceDetailsConfigView : Microsoft.Maui.Controls.ContentView
{
	public DeviceDetailsConfigView()
	{
		InitializeComponent();
	}
}
