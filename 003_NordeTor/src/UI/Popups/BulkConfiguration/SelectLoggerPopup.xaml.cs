/*
 * Code-behind for a popup that picks a logger device for a configuration group. The group given to
 * the constructor is held until a SelectLoggerViewModel becomes the binding context, which is then
 * initialised and given that group. Tapped items go to that view model's command, and Cancel hides
 * the dialog.
 */
namespace NordeTor.UI.Popups.BulkConfiguration;

using Microsoft.Maui.Controls;
using NordeTor.UI.Models.BulkConfiguration;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.BulkConfiguration;
using System;

public partial class SelectLoggerPopup : BasePopupPage
{
    private readonly ConfigurationGroup _configurationGroup;

    public SelectLoggerPopup(ConfigurationGroup configurationGroup)
    {
        InitializeComponent();
        _configurationGroup = configurationGroup;
    }

    private SelectLoggerViewModel ViewModel => BindingContext as SelectLoggerViewModel;

    private void OnDeviceItemTapped(object sender, ItemTappedEventArgs e)
    {
        // A tapped item that is not a DeviceSummary becomes null and is still passed to the
        // command.
        var device = e.Item as DeviceSummary;
        ViewModel.DeviceSelectedCommand.Execute(device);
    }

    private void ButtonCancelClicked(object sender, EventArgs e)
    {
        BaseViewModel.DialogService.Hide();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Skips setup when the binding context is cleared or is another type.
        if (ViewModel == null)
        {
            return;
        }

        ViewModel.Init();
        ViewModel.ConfigurationGroup = _configurationGroup;
    }
}
