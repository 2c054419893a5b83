/*
 * Config cell that hands its config dictionary and property list unchanged to BaseConfigViewCell,
 * then builds its XAML view.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewCells.Config;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TextInfoConfigViewCell : BaseConfigViewCell
	{
		public TextInfoConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> property) : base(config, property)
		{
			// Creates the controls declared in the paired XAML markup.
			InitializeComponent();
		}
	}
}
