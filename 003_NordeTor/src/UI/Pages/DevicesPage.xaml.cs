/*
 * Code-behind for a MAUI devices page that takes one list view from the page resources, chosen by
 * platform, and places it in DeviceContentContainer. On Windows and Mac Catalyst it uses the
 * syncfusionListView resource, hides the navigation bar, shows the desktop search and adds a
 * header template. Other platforms use the iosDeviceListView resource. Each size allocation
 * recomputes the grid column count for the Syncfusion list. Search text reaches the
 * DevicesViewModel only after the page has first appeared. Back navigation is held while a dialog
 * popup is displayed.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Devices;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.BL.Helpers;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;
using Syncfusion.Maui.ListView;
using Microsoft.Maui.Layouts;
using Microsoft.Maui;
using NordeTor.UI.Services.NavigationService;
using LorraVex;

namespace NordeTor.UI.Pages
{
    public partial class DevicesPage : ContentPage, IBackButtonNavigationAwarePage
    {
        /// <summary>
        /// Holds the one list chosen in the constructor; later code tests its type with pattern
        /// matching, so when it is not an SfListView the header and span logic is skipped.
        /// </summary>
        private View _devicesCollection = null;
        /// <summary>
        /// Starts true and is cleared in OnAppearing; until then OnSearchTextChange drops every
        /// text change, such as one raised while the XAML is being initialized.
        /// </summary>
        private bool _isInitializing = true;

        public DevicesPage()
        {
            // Must run before the Resources lookups and the desktopSearch access below, since both
            // come from the XAML.
            InitializeComponent();            

            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                _devicesCollection = this.Resources["syncfusionListView"] as View;

                NavigationPage.SetHasNavigationBar(this, false);
                desktopSearch.IsVisible = true;                
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
            {
                _devicesCollection = this.Resources["syncfusionListView"] as View;
                NavigationPage.SetHasNavigationBar(this, false);
                desktopSearch.IsVisible = true;
            }
            else if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                _devicesCollection = this.Resources["iosDeviceListView"] as View;
            }
            else
            {
                _devicesCollection = this.Resources["iosDeviceListView"] as View;
            }

            // The desktop list shows the organisation and the bulk download / configure entries
            // above the loggers.
            if (_devicesCollection is SfListView listView)
            {
                listView.HeaderTemplate = CreateDevicesHeaderTemplate();
            }

            DeviceContentContainer.Content = _devicesCollection;
        }

        // HANDLE NAVIGAION WHILE DISPLAYIN POPUP
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the popup stays open and the page is not
            // popped.
            if (BaseViewModel.DialogService.IsPopupDisplayed)
                return true;

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// True while a popup is displayed, the same condition OnBackButtonPressed uses to block
        /// going back.
        /// </summary>
        public bool ShouldNaivgateBack() => BaseViewModel.DialogService.IsPopupDisplayed;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // set once for remote session and keep alive while in client device pane
            Bootstrapper.Container.GetInstance<IPlatformService>().KeepScreenOn = (NorsaFen.UseRemoteBLEService && NorsaFen.UseAsProviderClient);
            // From this point search text changes are forwarded to the view model.
            _isInitializing = false;
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Each resize recomputes how many item columns fit the new width.
            UpdateSyncfusionListViewSpan();
        }

        private void UpdateSyncfusionListViewSpan()
        {
            try
            {
                if (_devicesCollection is SfListView sfListView)
                {
                    int minItemWidth = DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? 
                        400 : 300;
                    // Example: a page width of 1000 on WinUI gives 1000 / 400 = 2 columns. A width
                    // of 350 there gives 0, so the existing span is left unchanged rather than set
                    // to zero.
                    if (this.Bounds.Width > 0 && (int)this.Width / minItemWidth >= 1)
                    {
                        int maxLayoutSpan = (int)(this.Width / minItemWidth);

                        if (sfListView.ItemsLayout is GridLayout gridLayout)
                        {
                            gridLayout.SpanCount = maxLayoutSpan;
                            sfListView.ItemsLayout = gridLayout;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so a failure here does not break the size
                // allocation pass.
                ApplicationLogger._LogError(this, ex.Message, "", "UpdateSyncfusionListViewSpan");
            }
        }

        private void OnSearchTextChange(object sender, TextChangedEventArgs e)
        {
            if (_isInitializing)
            {
                return;
            }

            (BindingContext as DevicesViewModel).SearchTextChanged(e.NewTextValue);
        }

        private void ListViewItemTapped(object sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
        {
            // Tapped items are expected to be DeviceInfoViewModel instances; the tap runs that
            // item's own command with no parameter.
            if (e.DataItem != null)
            {
                (e.DataItem as DeviceInfoViewModel).ItemTappedCommand.Execute(null);
            }
        }

        private void SfListView_QueryItemSize(object sender, QueryItemSizeEventArgs e)
        {
            double itemMinSize = GetItemMinSize();
            // Only record rows are raised to the minimum. For example, a 120-unit record on
            // Android becomes 150. Headers and rows already at or above the minimum keep their
            // measured size, and Handled stays false for them.
            if (e.ItemType == ItemType.Record && e.ItemSize < itemMinSize)
            {
                e.ItemSize = itemMinSize;
                e.Handled = true;               
            }
        }

        private double GetItemMinSize()
        {
            // Android and Windows rows have a minimum of 150; all other platforms use 140.
            if(DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.WinUI)
            {
                return 150;                
            }
            else
            {
                return 140;
            }
        }

        private void OnNghlWarningLabelSizeChanged(object sender, EventArgs e)
        {
            // Only on iOS is the collection view header re-measured when the warning label
            // resizes, so the header height follows the label.
            if(DeviceInfo.Current.Platform == DevicePlatform.iOS)
            {
                if (Resources["iosDeviceListView"] is CollectionView collection)
                {
                    if (collection.Header is VisualElement visualElement)
                    {
                        visualElement.InvalidateMeasureNonVirtual(InvalidationTrigger.Undefined);
                    }
                }
            }
        }
    }
}
