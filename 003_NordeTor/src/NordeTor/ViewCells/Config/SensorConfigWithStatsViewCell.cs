/*
 * A view cell laid out by its compiled XAML partial, handing the config dictionary and device
 * property list unchanged to BaseConfigViewCell.
 */
namespace NordeTor.UI.ViewCells.Config;

using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewCells.Config;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SensorConfigWithStatsViewCell : BaseConfigViewCell
{
    public SensorConfigWithStatsViewCell(Dictionary<string, object> config, List<IDeviceProperty> property) :
        base(config, property)
    {
        // Builds the XAML controls only after the base constructor has received config and
        // property.
        InitializeComponent();
    }
}
