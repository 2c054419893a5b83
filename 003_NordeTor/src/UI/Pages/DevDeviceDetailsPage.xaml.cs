/*
 * A device details page that shows a collapsible summary panel and sizes its developer tools panel
 * to the window. On desktop idiom the toolbar is removed and a separate desktop summary is shown,
 * while the mobile summary is folded by animating its HeightRequest. On other idioms it is slid
 * above the screen edge with a translation. ShowView and HideView share the isMobileSummeryShown
 * flag, which the toolbar button and the size-change handler read. OnSizeAllocated picks a width
 * for whichever tools panel fits the platform.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using NordeTor.BL.Interfaces;
using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Pages;

public partial class DevDeviceDetailsPage : ContentPage
{
    IDeviceInfo _deviceInfo;
    /// <summary>
    /// Set as soon as an animation starts, not when it ends, so a quick second tap reverses the
    /// panel straight away.
    /// </summary>
    bool isMobileSummeryShown = false;

    public DevDeviceDetailsPage(IDeviceInfo deviceInfo)
    {
        InitializeComponent();
        _deviceInfo = deviceInfo;

        if (DeviceInfo.Idiom == DeviceIdiom.Desktop)
        {
            // remove command menu for desktop
            this.ToolbarItems.Clear();
            mobileSummary.IsVisible = false;
            desktopSummary.IsVisible = true;
        }
        else
            desktopSummary.IsVisible = false;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Queued on the main thread rather than run inline, so the summary is folded after the
        // appearing pass.
        MainThread.BeginInvokeOnMainThread(() =>
        {
            HideView(mobileSummary);
        });
    }

    #region Event Handlers

    private void Handle_SizeChanged(object sender, EventArgs e)
    {
        // While the summary is open, a resize leaves its position alone.
        if (isMobileSummeryShown == true)
            return;

        // move mobile summery view out of screen upon size change
        if (DeviceInfo.Idiom != DeviceIdiom.Desktop)
            AbsoluteLayout.SetLayoutBounds(mobileSummary, new Rect(.5, -mobileSummary.Height, 1, AbsoluteLayout.AutoSize));
        else
            AbsoluteLayout.SetLayoutBounds(mobileSummary, new Rect(.5, 50, 1, AbsoluteLayout.AutoSize));
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
        (this.BindingContext as ViewModels.DevelopmentDevicesViewModel).ConnectedDevice = _deviceInfo.Device;
        (this.BindingContext as ViewModels.DevelopmentDevicesViewModel).OnPageAppearing();
    }

    void CommandMenuButton_Clicked(object sender, EventArgs e)
    {
        if (isMobileSummeryShown == true)
            HideView(mobileSummary);
        else
            ShowView(mobileSummary);
    }
    #endregion
    #region Helpers
    private void ShowView(Layout view)
    {
        if (DeviceInfo.Idiom == DeviceIdiom.Desktop)
        {
            mobileSummary.Animate("show", input => mobileSummary.HeightRequest = input, 0, 110, 30, 250, Easing.CubicOut);
        }
        else
        {
            // The translation cancels the layout Y, so the panel's top lands at 0. For example,
            // with Y = -120 the offset is 120.
            var offset = 0 - view.Y;
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                offset = (50 - view.Y) * -1;

            view.TranslateTo(0, offset, 250);
        }

        isMobileSummeryShown = true;
    }

    private void HideView(Layout view)
    {
        if (DeviceInfo.Idiom == DeviceIdiom.Desktop)
        {
            mobileSummary.Animate("hide", input => mobileSummary.HeightRequest = input, 110, 0, 30, 250, Easing.CubicOut,
                (t, finished) => mobileSummary.IsVisible = true);
        }
        else
        {
            // The panel's top ends at -Height, just above the edge. For example, with Height 100
            // and Y 0 the offset is -100.
            var offset = (-view.Height - view.Y);
            if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                offset = ((-50 - view.Height - view.Y) * -1);

            view.TranslateTo(0, offset, 250);
        }

        isMobileSummeryShown = false;
    }
    #endregion

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // This is a base item width of 1000 on WinUI and MacCatalyst and 320 elsewhere. The layout
        // counts as wide once the window can fit three of these.
        int itemWidth = DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? 1000 : 320;
        int minColumns = 3;
        bool isWideScreen = false;

        if (width >= (itemWidth * minColumns))
        {
            isWideScreen = true;
        }
        else
        {
            isWideScreen = false;
        }
        // reduce max size for phone, reduce spacing for minimal space
        if (DeviceInfo.Idiom == DeviceIdiom.Phone)
        {
            itemWidth = (int)width - 10;
        }
        // limit max width for desktop/tablets, else make full width
        else if (isWideScreen == true)
        {
            if (width / minColumns > itemWidth)
            {
                // Three columns share the width minus four 5-unit gaps. For example, WinUI at 3600
                // gives (3600 - 20) / 3 = 1193 in integer division.
                itemWidth = ((int)(width - ((minColumns + 1) * 5)) / minColumns);
            }
        }
        else
        {
            // A narrow desktop window keeps 990, while other platforms take the full width minus
            // 10.
            itemWidth = DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ?
                itemWidth - 10 : (int)width - 10;
        }

        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            desktopDevTools.WidthRequest = itemWidth;
        else
            devTools.WidthRequest = itemWidth;
    }
}
