/*
 * Code-behind for a ViewCell whose constructor loads its compiled XAML layout.
 */
namespace NordeTor.UI.ViewCells.Devices;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LightTemplateViewCell : ViewCell
{
    public LightTemplateViewCell()
    {
        InitializeComponent();
    }
}
