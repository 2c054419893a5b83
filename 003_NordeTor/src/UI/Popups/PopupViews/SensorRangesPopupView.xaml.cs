/*
 * Code-behind for a popup that lets the user pick one sensor range from the DynamicSensorConfig
 * view model set as BindingContext. The choice is held in each option item's IsCheckVisible flag,
 * and the tap and radio-button handlers clear every flag before setting the chosen one. Ok hides
 * the dialog and then passes the flagged item's Value to SensorRangeSelectedCommand. Cancel calls
 * SetSelectedRangeOption with SelectedRangeIndex and then hides the dialog.
 */
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Messaging;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Options;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Sensors;
using System.ComponentModel;


namespace NordeTor.UI.Popups.PopupViews;

/// <summary>
/// Display Sensor Ranges as a popup
/// </summary>
public partial class SensorRangesPopupView : BasePopupView
{
    #region Constructors
    public SensorRangesPopupView()
    { 
        InitializeComponent();
	}
    #endregion

    #region UI button event callbacks
    /// <summary>
    /// Called when the cancel action button is click. Hides the dialog.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event args</param>
    private async void CancelClicked(object sender, EventArgs e)
    {
        var vm = BindingContext as DynamicSensorConfig;
        // Uses the stored SelectedRangeIndex rather than the item flagged on screen, so it works
        // from the index held before the popup's toggles.
        vm.SetSelectedRangeOption(vm.SelectedRangeIndex);
        await BaseViewModel.NavigationService.HideDialog();
    }

    /// <summary>
    /// Called when the ok button click is clicked.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="e">Event args</param>
    private async void OkClicked(object sender, EventArgs e)
    {
        // The dialog is hidden first, so the selection command runs after the popup is already
        // dismissed.
        await BaseViewModel.NavigationService.HideDialog();

        var vm = BindingContext as DynamicSensorConfig;

        // The first item with IsCheckVisible set is the choice; if none is flagged, no command is
        // executed.
        var exchnageCorrectionType = vm.SensorRanges.FirstOrDefault(r => r.IsCheckVisible);
        if (exchnageCorrectionType == null)
        {
            return;
        }

        // The "as" cast yields null when Value does not implement ISensorRangeSpec, so the command
        // then receives null.
        var iRange = exchnageCorrectionType.Value as ISensorRangeSpec;
        vm.SensorRangeSelectedCommand.Execute(iRange);
    }

    /// <summary>
    /// Called when the sensor range radio button property chnages.
    /// </summary>
    /// <param name="sender">Sender of the event</param>
    /// <param name="args">Event args</param>
    private void SensorRangeCheckboxPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        DrawnRadioButton radioButton = sender as DrawnRadioButton;
        IOptionItem option = radioButton.BindingContext as IOptionItem;

        var vm = BindingContext as DynamicSensorConfig;

        // Only IsChecked changes are acted on, and only when the button becomes checked;
        // unchecking leaves all flags unchanged.
        if (args.PropertyName.Equals("IsChecked"))
        {
            if (radioButton.IsChecked)
            {
                foreach (IOptionItem item in vm.SensorRanges)
                {
                    item.IsCheckVisible = false;
                }

                option.IsCheckVisible = true;
            }
        }
    }

    private void SensorRangeSelected(object sender, ItemTappedEventArgs e)
    {
        var option = e.Item as OptionItem;

        if (option == null)
        {
            return;
        }

        var vm = BindingContext as DynamicSensorConfig;

        foreach (IOptionItem item in vm.SensorRanges)
        {
            item.IsCheckVisible = false;
        }
        option.IsCheckVisible = true;
    }

    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        var option = ((Grid)sender).BindingContext as OptionItem;

        if (option == null)
        {
            return;
        }

        // This handler reads the list view's ItemsSource instead of vm.SensorRanges, and does
        // nothing unless it is a non-empty List<IOptionItem>.
        var SensorRanges = this.sensorRangesListView.ItemsSource as List<IOptionItem>;
        if (SensorRanges == null || !SensorRanges.Any())
        {
            return;
        }

        foreach (IOptionItem item in SensorRanges)
        {
            // OptionItem's Equals decides the match; tapping the second of three items leaves the
            // flags false, true, false.
            if (option.Equals(item))
            {
                item.IsCheckVisible = true;
            }
            else
            {
                item.IsCheckVisible = false;
            }
        }
    }
    #endregion

}
