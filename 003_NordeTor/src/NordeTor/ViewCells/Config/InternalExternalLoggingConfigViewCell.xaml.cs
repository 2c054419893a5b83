using NordeTor.UI.ViewCells.Config;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class InternalExternalLoggingConfigViewCell : BaseConfigViewCell
{
    /// <summary>
    /// Tile for one pulse or event channel of a logger with internal and external channels: the
    /// logging switch, the logging type, the sensor's label, units, measurement, state description,
    /// increment and lockout time, and the derived kWh and pulse series. config and property go
    /// unchanged to BaseConfigViewCell.
    /// </summary>
    public InternalExternalLoggingConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> property) :
        base(config, property)
    {
        InitializeComponent();
    }
}
