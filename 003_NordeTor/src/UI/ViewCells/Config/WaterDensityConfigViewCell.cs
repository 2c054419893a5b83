/*
 * Water density settings cell that passes its config dictionary and device properties to the base
 * cell, then builds its XAML-defined layout, with warnings suppressed throughout.
 */
#pragma warning disable
namespace NordeTor.UI.ViewCells.Config {
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class WaterDensityConfigViewCell : global::NordeTor.UI.ViewCells.Config.BaseConfigViewCell {
        public WaterDensityConfigViewCell(global::System.Collections.Generic.Dictionary<string, object> config, global::System.Collections.Generic.List<global::LorraVex.Devices.Properties.IDeviceProperty> deviceProperties) : 
                base(config, deviceProperties) {
            // Runs after the base constructor, so anything the base sets up is in place before the
            // controls are created.
            InitializeComponent();
        }
    }
}
