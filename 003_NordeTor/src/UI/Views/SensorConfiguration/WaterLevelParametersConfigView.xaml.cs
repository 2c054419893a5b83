/*
 * Content view code-behind whose constructor loads the layout declared in its markup.
 */
namespace NordeTor.UI.Views.SensorConfiguration;

public partial class WaterLevelParametersConfigView : ContentView
{
	public WaterLevelParametersConfigView()
	{
		this.InitializeComponent();
	}
}
