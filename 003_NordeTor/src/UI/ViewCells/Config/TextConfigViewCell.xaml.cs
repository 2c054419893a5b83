/*
 * Shows one text configuration entry as an expander whose body is the child view handed to
 * SetContentToExpander. The view model's HandleUpdateUI event makes that body re-measure.
 * Expanding the cell closes other expanders and scrolls to it, but a LoggingMode entry on a device
 * with several logging rates is forced shut with a warning. TakeDown removes the subscription and
 * tears down the body.
 */
using CommunityToolkit.Maui.Views;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels;
using LorraVex.Devices.Properties;
using System.Collections.Generic;
using System.ComponentModel;
using Grid = Microsoft.Maui.Controls.Grid;
using HorizontalStackLayout = Microsoft.Maui.Controls.HorizontalStackLayout;
using Label = Microsoft.Maui.Controls.Label;
using NordeTor.UI.Interfaces;
namespace NordeTor.UI.ViewCells.Config;

public partial class TextConfigViewCell : BaseConfigViewCell, IExpanderAware
{
  public bool IsExpanded => mainContent.IsExpanded;

  private readonly UIUtilities _uiUtilities;
  private StackLayout contentStack = null;

  #region Public Declarations
  public TextConfigViewCell(Dictionary<string, object> config, List<IDeviceProperty> property)
    : base(config, property)
  {
    InitializeComponent();
    _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
  }

  public void CloseExpander(object except)
  {
    // The expander stays open only when except is this same expanded Expander. If except is
    // another type, the second clause is already true, so the cast is never reached.
    if ((except is null) || !(mainContent.IsExpanded && (except.GetType() == typeof(Expander))) || (mainContent != (Expander)except))
      mainContent.IsExpanded = false;
  }

  public override bool SetContentToExpander(View childView)
  {
    base.SetContentToExpander(childView);
    (BindingContext as ConfigViewCellViewModel).HandleUpdateUI += UpdateSizeOfLayout;

    // The layout is built later on the main thread, so true returns before mainContent holds the
    // child.
    MainThread.BeginInvokeOnMainThread(() =>
    {
      contentStack = new StackLayout
      {
        VerticalOptions = LayoutOptions.FillAndExpand
      };
      contentStack.Children.Add(childView);
      mainContent.Content = contentStack;

    });

    return true;
  }
  #endregion

  #region Event Handlers
  private async void mainContent_PropertyChanged(object sender, PropertyChangedEventArgs e)
  {
    if ((e?.PropertyName == Expander.IsExpandedProperty?.PropertyName) && mainContent.IsExpanded)
    {
      var device = GalraLio.Session.ConnectedDevice.Device;
      // A count of 2 gives true; a count of 1 or a null list gives false.
      var isConfigRestricted = (device.Properties.MultiRateLoggingIntervals is not null) ? (device.Properties.MultiRateLoggingIntervals.Value.Count > 1) : false;
      if (((string)((ConfigViewCellViewModel)BindingContext).Config["Type"] == "LoggingMode") && isConfigRestricted)
      {
        mainContent.IsExpanded = false;
        await BaseViewModel.DialogService.ShowMessage(AppResources.TitleWarningCannotChangeLoggingMode, AppResources.MessageCannotChangeLoggingMode, string.Empty, AppResources.ButtonNameOk);
      }
      else
      {
        _uiUtilities.CloseExpanderControls(mainContent);
        _uiUtilities.ScrollToExpander(mainContent);
      }
    }
  }

  private void UpdateSizeOfLayout(object sender, System.EventArgs e)
  {
    MainThread.BeginInvokeOnMainThread(() =>
    {
      mainContent.Content?.InvalidateMeasure();
      // Reassigning the same stack after invalidating it makes the expander lay out its body at
      // the new size.
      mainContent.Content = contentStack;
    });
  }
  #endregion

  /// <summary>
  /// Unsubscribing first stops the view model from calling back into a torn-down cell.
  /// </summary>
  public override void TakeDown()
  {
    (BindingContext as ConfigViewCellViewModel).HandleUpdateUI -= UpdateSizeOfLayout;
    (mainContent?.Content as IServiceManager)?.TakeDown();
    base.TakeDown();
  }
}
