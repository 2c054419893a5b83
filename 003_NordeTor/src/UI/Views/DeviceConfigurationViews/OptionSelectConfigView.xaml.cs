/*
 * A MAUI content view whose layout comes from its paired XAML markup.
 */
using CommunityToolkit.Maui.Core.Extensions;
namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class OptionSelectConfigView : ContentView
{
    public OptionSelectConfigView(Dictionary<string, object> config)
    {
        // Builds the XAML-defined controls, which don't exist before this call.
        InitializeComponent();
    }
}
