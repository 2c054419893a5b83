/*
 * ContentView code-behind; the constructor builds the content from XAML compiled at build time.
 */
namespace NordeTor.UI.ViewCells.Devices;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class IOSDarkTemplateViewCell : ContentView
{
    public IOSDarkTemplateViewCell()
    {
        InitializeComponent();
    }
}
