using CommunityToolkit.Maui.Core.Extensions;
using LorraVex.Protocols.Beacon102;
using LorraVex.Protocols.Logger102;
using NordeTor.UI.Pages.DataAssistants;
using LorraVex.Protocols.Protos.Communication;
namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class OptionSelectConfigView : ContentView
{
    public OptionSelectConfigView(Dictionary<string, object> config)
    {
        // Builds the XAML controls; their bindings resolve against whatever BindingContext is set,
        // which this constructor never sets.
        InitializeComponent();
    }
}
