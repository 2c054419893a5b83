/*
 * Shows grouped sensor options and lets the user pick one sensor from them. The view model passed
 * in becomes the binding context, and each binding-context change scrolls the list to the first
 * checked item. Checking one radio button unchecks every other item in every group. Cancel resets
 * the check marks to match the view model's already selected sensor. OK closes the popup and
 * passes the checked sensor's spec to the view model's selection command.
 */
using CommunityToolkit.Maui.Views;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.ViewModels.ConfigViewModels.SensorConfiguration;
using NordeTor.UI.Utilities;
using LorraVex.Sensors;
using System.Collections.ObjectModel;
using NordeTor.UI.Models.Options;

namespace NordeTor.UI.Popups;

public partial class DynamicSensorsPopup : BasePopupPage
{
    private DynamicSensorConfig _viewModel;
    /// <summary>
    /// Setting this also sets BindingContext, which runs OnBindingContextChanged and its scroll to
    /// the checked item.
    /// </summary>
    public DynamicSensorConfig ViewModel
    {
        get => _viewModel;
        set
        {
            _viewModel = value;
            BindingContext = value;
        }
    }

    public DynamicSensorsPopup(DynamicSensorConfig viewModel)
    {
        InitializeComponent();

        if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
        {
            // On WinUI the list starts empty; the view model, the items source and the scroll are
            // then applied on the main thread with 100 ms and 200 ms pauses between them.
            SensorsListView.ItemsSource = null;
            Task.Run(async () =>
            {
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    ViewModel = viewModel;
                    await Task.Delay(100);
                    SensorsListView.ItemsSource = ViewModel.SensorInfoGroups;
                    await Task.Delay(200);
                    var sensorInfos = viewModel.SensorInfoGroups.SelectMany(s => s.ToList());
                    SensorsListView.ScrollTo(sensorInfos.FirstOrDefault(s => s.IsCheckVisible), position: ScrollToPosition.Center, animated: false);
                });
            });
        }
        else
        {
            ViewModel = viewModel;
        }
    }

    private async void CancelClicked(object sender, EventArgs e)
    {
        var vm = BindingContext as DynamicSensorConfig;
        // With no prior selection the current check marks are kept; otherwise only the item whose
        // spec SID equals the selected spec's SID stays checked.
        if (vm.SelectedSensorSpec != null)
        {
            foreach (var sensorInfoGroup in vm.SensorInfoGroups)
            {
                foreach (var sensorInfo in sensorInfoGroup)
                {
                    var sensorSpec = sensorInfo.Value as ISensorSpec;
                    sensorInfo.IsCheckVisible = sensorSpec.SID.Equals(vm.SelectedSensorSpec!.SID);
                }
            }
        }

        await HideCurrentDialog();
    }

    private async void OkClicked(object sender, EventArgs e)
    {
        // The checked spec may be null when no item is checked, and that null is passed to the
        // command.
        await HideCurrentDialog();
        var vm = BindingContext as DynamicSensorConfig;
        var sensorInfo = GetSelectedSensorInfo(vm.SensorInfoGroups);
        vm.SensorSelectedCommand.Execute(sensorInfo);
    }

    /* Handles IsChecked being set to true so that other IsChecked are set to false. */

    private void SensorCheckboxPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
    {
        DrawnRadioButton checkbox = sender as DrawnRadioButton;
        var sensorInfo = checkbox.BindingContext as IOptionItem;
        var vm = BindingContext as DynamicSensorConfig;
        if (args.PropertyName.Equals("IsChecked") && checkbox != null)
        {
            var isChecked = checkbox.IsChecked;
            if (isChecked == true)
            {
                /* Uncheck the other options so that only 1 is checked at a time*/
                foreach (var sensorInfoGroup in vm.SensorInfoGroups)
                {
                    foreach (var sensorOptionInfo in sensorInfoGroup)
                    {
                        // Items are compared with Equals, so every item that is not equal to the
                        // newly checked one is cleared, across all groups.
                        if (!sensorInfo.Equals(sensorOptionInfo))
                        {
                            sensorOptionInfo.IsCheckVisible = false;
                        }
                    }
                }
            }
        }
    }

    protected override async void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        if (BindingContext == null)
        {
            return;
        }

        var viewModel = BindingContext as DynamicSensorConfig;
        var sensorInfos = viewModel.SensorInfoGroups.SelectMany(s => s.ToList());
        if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
        {
            // On iOS the scroll waits 200 ms after the context change.
            await Task.Delay(200);
        }
        SensorsListView.ScrollTo(sensorInfos.FirstOrDefault(s => s.IsCheckVisible), position: ScrollToPosition.Center, animated: false);
    }

    private void SensorSelected(object sender, ItemTappedEventArgs e)
    {
        var item = e.Item as OptionItem;
        if (item == null)
        {
            return;
        }

        // This only marks the tapped item and does not clear any other item.
        item.IsCheckVisible = true;
    }

    private ISensorSpec GetSelectedSensorInfo(ObservableCollection<SensorInfoGroup> sensorInfoGroups)
    {
        // Groups are flattened in order, so the first checked item wins. The result is null if no
        // item is checked or if its Value is not an ISensorSpec.
        return sensorInfoGroups.SelectMany(s => s.ToList()).FirstOrDefault(s => s.IsCheckVisible)?.Value as ISensorSpec;
    }
}
