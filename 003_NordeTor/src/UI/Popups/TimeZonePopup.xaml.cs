/*
 * Shows a popup for any model and, except on Mac Catalyst, scrolls the list so the first time zone
 * with a visible check sits at the top, when the model is a time zone logging view model.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using NordeTor.UI.ViewModels.ConfigViewModels;
using System.Linq;

namespace NordeTor.UI.Popups;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TimeZonePopup: BasePopupPage
{
	public TimeZonePopup(object model)
	{
		InitializeComponent();
		BindingContext = model;
	}
	protected override void OnBindingContextChanged()
	{
		base.OnBindingContextChanged();
        if (DeviceInfo.Current.Platform != DevicePlatform.MacCatalyst)
        {
            if (BindingContext is not TimeZoneLoggingPopupViewModel vm)
                return;
            // The first checked entry is used, so the list starts at the current selection; with
            // none checked it stays where it is.
            var selected = vm.TimeZones.FirstOrDefault(t => t.IsCheckVisible);
            if (selected == null)
                return;
            unitsOptions.ScrollTo(selected, position: ScrollToPosition.Start, animated: false);
        }
    }
}
