/*
 * Connects an Ethernet settings view to its EthernetConfigViewModel. The constructor subscribes to
 * GatewayNetworkConfigurationSuccess messages on GalraLio.AppMessenger, and TakeDown removes that
 * subscription, so it stays active until TakeDown runs. When an entry loses focus or a switch is
 * toggled, the view model's SaveProperty is called.
 */
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Converters;
using NordeTor.UI.Interfaces;
using NordeTor.UI.ViewModels.ConfigViewModels;
using PubSub;
using System;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Views.DeviceConfigurationViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EthernetConfigView : ContentView, IServiceManager
{
    public EthernetConfigView(Dictionary<string, object> config)
    {
        InitializeComponent();

        GalraLio.AppMessenger.Subscribe<GatewayNetworkConfigurationSuccess>(HandleGatewayConfigurationSuccess);
    }

    public void TakeDown()
    {
        // Passes the same method group the constructor registered, so this instance's handler is
        // the one removed.
        GalraLio.AppMessenger.Unsubscribe<GatewayNetworkConfigurationSuccess>(HandleGatewayConfigurationSuccess);
    }

    void HandleGatewayConfigurationSuccess(GatewayNetworkConfigurationSuccess obj)
    {
        // Each handler here does nothing while BindingContext is null or not an
        // EthernetConfigViewModel.
        var vm = BindingContext as EthernetConfigViewModel;
        if (vm != null)
            vm.SetTestConnectionVisible();
    }

    void Entry_Unfocused(object sender, FocusEventArgs e)
    {
        var vm = BindingContext as EthernetConfigViewModel;
        if (vm != null)
            vm.SaveProperty();
    }

    void Switch_Toggled(object sender, ToggledEventArgs e)
    {
        var vm = BindingContext as EthernetConfigViewModel;
        if (vm != null)
            vm.SaveProperty();
    }
}
