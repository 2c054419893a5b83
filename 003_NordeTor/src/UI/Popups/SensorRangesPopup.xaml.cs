/*
 * Lets the user pick one sensor range from the view model's SensorRanges, where the IsCheckVisible
 * flag marks the pending choice. Radio button changes, list item taps and grid taps each clear
 * every flag and then set the chosen one. OK closes the dialog and sends the marked option's value
 * to SensorRangeSelectedCommand, while Cancel re-applies the committed range index before closing.
 */
using System.ComponentModel;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Models.Options;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using LorraVex.Sensors;

namespace NordeTor.UI.Popups;

public partial class SensorRangesPopup : BasePopupPage
{
    public SensorRangesPopup(DynamicSensorConfig viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }

    private async void CancelClicked(object sender, EventArgs e)
    {
        DynamicSensorConfig deviceConfiguration = BindingContext as DynamicSensorConfig;
        // Re-applies the committed SelectedRangeIndex through SetSelectedRangeOption, and no
        // command runs on this path.
        deviceConfiguration.SetSelectedRangeOption(deviceConfiguration.SelectedRangeIndex);
        await HideCurrentDialog();
    }

    private async void OkClicked(object sender, EventArgs e)
    {
        await HideCurrentDialog();
        DynamicSensorConfig deviceConfiguration = BindingContext as DynamicSensorConfig;
        // The first marked option wins, and with none marked nothing is executed; a Value that is
        // not an ISensorRangeSpec reaches the command as null.
        var optionItem = deviceConfiguration.SensorRanges.FirstOrDefault(r => r.IsCheckVisible);
        if (optionItem == null) return;
        var sensorSpec = optionItem.Value as ISensorRangeSpec;
        deviceConfiguration.SensorRangeSelectedCommand.Execute(sensorSpec);
    }

    private void SensorRangeCheckboxPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
        DrawnRadioButton checkBox = sender as DrawnRadioButton;
        IOptionItem optionItem = checkBox.BindingContext as IOptionItem;
        DynamicSensorConfig deviceConfiguration = BindingContext as DynamicSensorConfig;

        // Only a change to checked is acted on; unchecking events are ignored.
        if (args.PropertyName.Equals("IsChecked") && checkBox.IsChecked)
        {
            foreach (IOptionItem item in deviceConfiguration.SensorRanges)
            {
                item.IsCheckVisible = false;
            }
            optionItem.IsCheckVisible = true;
        }
    }

    private void SensorRangeSelected(object sender, ItemTappedEventArgs e)
    {
        if (e.Item is not OptionItem item) return;
        DynamicSensorConfig deviceConfiguration = BindingContext as DynamicSensorConfig;
        foreach (IOptionItem i in deviceConfiguration.SensorRanges)
        {
            i.IsCheckVisible = false;
        }
        item.IsCheckVisible = true;
    }


    private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (((Grid)sender).BindingContext is not OptionItem optionItem) return;
        // Does nothing unless ItemsSource is a non-empty List of IOptionItem.
        if (sensorRangesListView.ItemsSource is not List<IOptionItem> items || !items.Any()) return;
        foreach (var option in items)
        {
            // Compares Values, so one pass sets the match and clears the rest.
            option.IsCheckVisible = optionItem.Value == option.Value;
        }
    }
}
