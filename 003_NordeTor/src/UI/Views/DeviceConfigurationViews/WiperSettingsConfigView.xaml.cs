using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels.ConfigViewModels;
using Syncfusion.Maui.Gauges;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class WiperSettingsConfigView : ContentView
{
    private WiperSettingsConfigViewCellViewModel cellViewModel
        => (WiperSettingsConfigViewCellViewModel)this.BindingContext;

    public WiperSettingsConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        var activeRange = (RadialRange)this.Resources["activeRange"];
        // activeRange is a resource and does not inherit the view's BindingContext, so it is set
        // here for its ParkPosition bindings to resolve.
        if (activeRange.BindingContext is null)
            activeRange.BindingContext = this.BindingContext;

        // The Toggled handler does not run for the initial binding, so single-pass gauge setup is
        // applied here by hand.
        if (!cellViewModel.IsFullWipe)
        {
            OnsetSwitch_Toggled(fullRotation, new ToggledEventArgs(false));
        }
    }

    /// <summary>
    /// Syncs entry value to the gauge pointer value when the user adjusts the value
    /// </summary>
    private void parkPos1Entry_StepperValueChanged(object sender, Controls.Components.StepperControlEventArgs e)
    {
        ParkPos1.Value = e.NewValue;
    }

    /// <summary>
    /// Syncs entry value to the gauge pointer value when the user adjusts the value
    /// </summary>
    private void parkPos2Entry_StepperValueChanged(object sender, Controls.Components.StepperControlEventArgs e)
    {
        ParkPos2.Value = e.NewValue;
    }

    private void ParkPos1_ValueChanged(object sender, Syncfusion.Maui.Gauges.ValueChangedEventArgs e)
    {
        // Out-of-range values snap to 15. In single-pass mode ParkPosition1 must stay at least 10
        // below ParkPosition2, e.g. with ParkPosition2 at 90 a drag to 95 lands on 80.
        if (e.Value < 15 || e.Value > 345)
        {
            ((RadialPointer)sender).Value = 15; // Set to minimum value
        }
        else if (!cellViewModel.IsFullWipe)
        {
            if (e.Value >= cellViewModel.ParkPosition2)
            {
                ((RadialPointer)sender).Value = cellViewModel.ParkPosition2 - 10; // Set to minimum value
            }
        }

        // The stepper update is dispatched rather than set inline, and only when the values
        // differ, so the two handlers do not keep triggering each other.
        if (parkPos1Entry.StepperValue != ((RadialPointer)sender).Value)
        {
            // Sync the entry control's text
            this.Dispatcher.Dispatch(() => parkPos1Entry.StepperValue = ((RadialPointer)sender).Value);
        }
    }

    private void ParkPos2_ValueChanged(object sender, Syncfusion.Maui.Gauges.ValueChangedEventArgs e)
    {
        // Out-of-range values snap to 345, the top of the allowed band; the gray range from 345 to
        // 15 marks angles where the wiper cannot park.
        if (e.Value < 15 || e.Value > 345)
        {
            ((RadialPointer)sender).Value = 345; // Set to maximum value            
        }
        else if (e.Value <= cellViewModel.ParkPosition1)
        {
            ((RadialPointer)sender).Value = cellViewModel.ParkPosition1 + 10; // Set to minimum value            
        }

        if (parkPos2Entry.StepperValue != ((RadialPointer)sender).Value)
        {
            // Sync the entry control's text
            this.Dispatcher.Dispatch(() => parkPos2Entry.StepperValue = ((RadialPointer)sender).Value);
        }
    }

    private void OnsetSwitch_Toggled(object sender, ToggledEventArgs e)
    {
        var fullRange = (RadialRange)this.Resources["fullRange"];
        var activeRange = (RadialRange)this.Resources["activeRange"];

        if (e.Value) // Full rotation
        {
            this.gaugeAxis.Pointers.Remove(this.ParkPos2);
            this.gaugeAxis.Pointers.Remove(this.ParkPos2_1);
            this.gaugeAxis.Ranges.Add(fullRange);
            this.gaugeAxis.Ranges.Remove(activeRange);
        }
        else
        {
            this.gaugeAxis.Ranges.Remove(fullRange);
            this.gaugeAxis.Ranges.Add(activeRange);
            // Hack because the pointer is removed from the gaugeAxis pointers list but still displays on the gauge
            if (this.gaugeAxis.Pointers.Count < 5)
            {
                this.gaugeAxis.Pointers.Add(this.ParkPos2);
                this.gaugeAxis.Pointers.Add(this.ParkPos2_1);
            }
        }
    }

    private async void TestWipeClicked(object sender, EventArgs e)
    {
        // Update the UI properties
        cellViewModel.IsTestInProgress = true;

        // Execute the test wipe and wait for the result
        bool success = await cellViewModel.ExecuteTestWipeAsync();

        // Update UI based on the result
        if (!success)
        {
            cellViewModel.IsTestInProgress = false;
        }
    }
}
