/*
 * ContentView code-behind whose constructor builds the content declared in its XAML.
 */
namespace NordeTor.UI.ViewCells.Devices;

public partial class IOSLightTemplateViewCell : ContentView
{
    public IOSLightTemplateViewCell()
    {
        InitializeComponent();
    }
}
