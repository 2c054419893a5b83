/*
 * Keeps an on/off switch in step with its view model: it listens for the view model's
 * HandleUpdateUI event while bound, and unhooks in TakeDown. It sends each user toggle through the
 * base class's confirmation check before reporting a state.
 */
using NordeTor.UI.ViewModels;
using NordeTor.UI.Converters;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Helpers;
using NordeTor.UI.MarkupExtensions;

namespace NordeTor.UI.ViewCells.Config;

public partial class SwitchConfigViewCell : BaseConfigViewCell
{
    public SwitchConfigViewCell(Dictionary<string, object> config, List<LorraVex.Devices.Properties.IDeviceProperty> property) : base(config, property)
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        (BindingContext as SwitchViewCellViewModel).HandleUpdateUI += SwitchConfigViewCell_HandleUpdateUI; ;
    }

    public override void TakeDown()
    {
        base.TakeDown();
        (BindingContext as SwitchViewCellViewModel).HandleUpdateUI -= SwitchConfigViewCell_HandleUpdateUI; ;
    }

    private void SwitchConfigViewCell_HandleUpdateUI(object sender, EventArgs e)
    {
        // When the switch and IsOn disagree, re-creating the two-way binding makes the switch show
        // IsOn again.
        if (switchOnOff.IsToggled != ((SwitchViewCellViewModel)switchOnOff.BindingContext).IsOn)
        {
            switchOnOff.SetBinding(OnsetSwitch.IsToggledProperty, "IsOn", mode: BindingMode.TwoWay);
        }
    }

    async void switchOnOff_Toggled(object sender, ToggledEventArgs e)
    {
        if (BindingContext is not SwitchViewCellViewModel viewModel)
            return;

        bool toggled = e.Value;
        // A toggle that already matches IsOn needs no confirmation.
        if (toggled == viewModel.IsOn)
            return;

        // If the check refuses, the view model receives the opposite of the requested value.
        if (await ShouldProceedSelectionChangeRequest(toggled) == true)
            viewModel.Toggled(toggled);
        else
            viewModel.Toggled(!toggled);
    }
}
