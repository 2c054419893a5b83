/*
 * Wi-Fi configuration view that forwards button clicks and entry focus loss to its
 * WiFiConfigViewModel, and shows the test-connection option once a gateway network configuration
 * succeeds.
 */
using NordeTor.BL.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

public partial class WiFiConfigView : ContentView, IServiceManager
{
    public WiFiConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();
        
        // The subscription lasts until TakeDown is called.
        GalraLio.AppMessenger.Subscribe<GatewayNetworkConfigurationSuccess>(HandleGatewayConfigurationSuccess);
    }

    public void TakeDown()
    {
        GalraLio.AppMessenger.Unsubscribe<GatewayNetworkConfigurationSuccess>(HandleGatewayConfigurationSuccess);
    }
    
    /// <summary>
    /// Does nothing unless the binding context is a WiFiConfigViewModel.
    /// </summary>
    private void HandleGatewayConfigurationSuccess(GatewayNetworkConfigurationSuccess obj)
    {
        if (BindingContext is WiFiConfigViewModel vm)
        {
            vm.SetTestConnectionVisible();
        }
    }
    
    private void OnCurrentNetworkButtonClicked(object sender, EventArgs e)
    {
        if (BindingContext is WiFiConfigViewModel vm)
        {
            vm.CurrentNetworkCommand.Execute(null);
        }
    }
    
    /// <summary>
    /// Saves whenever an entry loses focus; the direct cast assumes the binding context is a
    /// WiFiConfigViewModel.
    /// </summary>
    private void Entry_Unfocused(object sender, FocusEventArgs e)
    {
        ((WiFiConfigViewModel)BindingContext).SaveProperty();
    }
}
