/*
 * Constructs this ContentView by loading its XAML-declared layout.
 */
namespace NordeTor.UI.Views.Devices;

public partial class DeveloperToolsView : ContentView
{
    public DeveloperToolsView()
    {
        // Builds the XAML elements; named elements are null until this runs.
        InitializeComponent();
    }
}
