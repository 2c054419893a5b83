/*
 * Handles the LCD on/off switch by asking the base cell whether the change may proceed, then
 * handing the accepted or reversed value to the view model.
 */
using CommunityToolkit.Maui.Core.Extensions;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.ViewCells.Config;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config;

public partial class LCDConfigViewCell : BaseConfigViewCell
{
    public LCDConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> property) : base(config, property)
    {
        InitializeComponent();
    }

    private async void switchOnOff_Toggled(object? sender, ToggledEventArgs e)
    {
        if (BindingContext is not LCDConfigViewModel viewModel)
        {
            return;
        }

        var toggled = e.Value;
        // Ends early when the switch already matches IsOn, so no request is made for an unchanged
        // state.
        if (toggled == viewModel.IsOn)
        {
            return;
        }

        if (await ShouldProceedSelectionChangeRequest(toggled))
        {
            viewModel.Toggled(toggled);
            return;
        }
        // When declined, the view model receives the opposite of the switch's new value.
        viewModel.Toggled(!toggled);
    }
}
