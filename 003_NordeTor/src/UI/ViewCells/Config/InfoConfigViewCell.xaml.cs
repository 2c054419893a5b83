/*
 * Config view cell that passes its settings dictionary and device property list to the base cell,
 * then builds its XAML layout.
 */
using NordeTor.UI;
using NordeTor.UI.Popups.DataAssistants;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config;

public partial class InfoConfigViewCell : BaseConfigViewCell
{
	public InfoConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> deviceProperties)
		: base(config, deviceProperties)
	{
		// Runs after the base constructor, so base state is set before the XAML controls are
		// created.
		InitializeComponent();
	}

	private void Button_Clicked(object sender, EventArgs e)
	{
	}
}
