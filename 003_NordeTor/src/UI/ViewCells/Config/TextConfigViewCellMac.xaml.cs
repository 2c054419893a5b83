/*
 * A Mac view cell for a text configuration entry that shows a supplied child view inside an
 * SfExpander. SetContentToExpander wraps the child in a StackLayout on the main thread and
 * subscribes to the view model's HandleUpdateUI. Each later HandleUpdateUI re-measures the
 * expander and assigns that same stack again. When the expander opens, a LoggingMode entry is
 * refused with a warning while multi-rate logging is active; otherwise UIUtilities closes the
 * other expanders. TakeDown removes the subscription before the base teardown.
 */
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Properties;
using Syncfusion.Maui.Expander;
using Microsoft.Maui.ApplicationModel;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Utilities;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using System.ComponentModel;
namespace NordeTor.UI.ViewCells.Config;
public partial class TextConfigViewCellMac : BaseConfigViewCell, IExpanderAware
{
    StackLayout contentStack;
    public bool IsExpanded
    {
        get
        {
            return mainContent.IsExpanded;
        }
    }

    public TextConfigViewCellMac(Dictionary<string, object> config, List<IDeviceProperty> property) : base(config, property)
    {
        InitializeComponent();
    }

    public void CloseExpander(object except)
    {
        // Because && binds tighter than ?:, this collapses unless this expander is open and except
        // is this same SfExpander instance; a null except always collapses it.
        if (except == null || (mainContent.IsExpanded && except.GetType() == typeof(SfExpander) ? (SfExpander)mainContent != (SfExpander)except : true))
        {
            mainContent.IsExpanded = false;
        }
    }

    public override bool SetContentToExpander(View childView)
    {
        base.SetContentToExpander(childView);
        (this.BindingContext as ConfigViewCellViewModel).HandleUpdateUI += UpdateSizeOfLayout;
        MainThread.BeginInvokeOnMainThread(() =>
        {
            contentStack = new StackLayout();
            contentStack.VerticalOptions = LayoutOptions.FillAndExpand;
            contentStack.Children.Add(childView);
            mainContent.Content = contentStack;
        });
        return true;
    }

    async void mainContent_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {

        if (e is not null && e.PropertyName == SfExpander.IsExpandedProperty?.PropertyName && mainContent.IsExpanded)
        {
            //For Configure Dialog
            var ConnectedDevice = GalraLio.Session.ConnectedDevice.Device;
            // Multi-rate mode counts only when there are two or more intervals; one interval or a
            // null list gives false.
            var MultiRateMode = ConnectedDevice.Properties.MultiRateLoggingIntervals != null && ConnectedDevice.Properties.MultiRateLoggingIntervals.Value.Count > 1 ? true : false;
            // Only LoggingMode configure key and Multirate true for Cannot change LoggingMode to this setting while the logger is in a Multiple Logging Time Intervals logging mode popup.
            if ((string)((ConfigViewCellViewModel)this.BindingContext).Config["Type"] == "LoggingMode" && MultiRateMode)
            {
                // Collapsing first keeps the expander closed while the warning is shown.
                mainContent.IsExpanded = false;
                await ConfigViewCellViewModel.DialogService.ShowMessage(AppResources.TitleWarningCannotChangeLoggingMode, AppResources.MessageCannotChangeLoggingMode,
                  string.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center);
                return;
            }
            var uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
            // Passing mainContent lets the other cells keep this expander open while collapsing
            // their own.
            uiUtilities.CloseExpanderControls(mainContent);
        }
    }

    private void UpdateSizeOfLayout(object sender, EventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            mainContent.Content?.InvalidateMeasure();
            // Assigning the stored stack again makes the expander lay out the resized content.
            mainContent.Content = contentStack;
        });
    }

    public override void TakeDown()
    {
        (this.BindingContext as ConfigViewCellViewModel).HandleUpdateUI -= UpdateSizeOfLayout;
        (mainContent?.Content as IServiceManager)?.TakeDown();
        base.TakeDown();
    }
}
