/*
 * Scrolls the time zone list to the first entry whose check mark is visible when a matching view
 * model is bound, except on Windows.
 */
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Popups.PopupViews;

public partial class TimeZonePopupView : ContentView
{
    public TimeZonePopupView()
    {
        this.InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A different context type or no checked zone yields null, which skips scrolling.
        var selected = (this.BindingContext as TimeZoneLoggingPopupViewModel)?.TimeZones.FirstOrDefault(t => t.IsCheckVisible);

        if (selected is null)
        {
            return;
        }

        if(Microsoft.Maui.Devices.DeviceInfo.Current.Platform != Microsoft.Maui.Devices.DevicePlatform.WinUI)
        {
            // Jumps without animation.
            this.unitsOptions.ScrollTo(selected, false);
        }          
    }
}
