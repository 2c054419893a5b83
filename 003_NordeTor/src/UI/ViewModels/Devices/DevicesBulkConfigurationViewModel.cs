using NordeTor.BL.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Utilities;
using NordeTor.UI.Views.Devices;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.Devices;

/// <summary>
/// Represents the view model for managing bulk configuration options of devices.
/// </summary>
public class DevicesBulkConfigurationViewModel : BaseViewModel
{
    bool _isInBulkConfigurationMode = false;

    private readonly IDevicesViewModel _devicesViewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="DevicesBulkConfigurationViewModel"/> class.
    /// </summary>
    public DevicesBulkConfigurationViewModel(IDevicesViewModel devicesViewModel)
    {
        SwitchToTimeSavingOptionModeCommand = new Command(SwitchToTimeSavingOptionMode);
        ShowBulkConfigurationGroupPoupCommand = new Command(ShowBulkConfigurationGroupPoup);

        _devicesViewModel = devicesViewModel;
    }

    /// <summary>
    /// Gets a value indicating whether the view is in bulk configuration mode. 
    /// </summary>
    public bool IsInBulkConfigurationMode
    {
        get => _isInBulkConfigurationMode;
        // Setting through SetProperty lets bound views react to the mode change.
        private set => SetProperty(ref _isInBulkConfigurationMode, value);
    }

    /// <summary>
    /// Gets or sets the collection of devices being managed and configured in bulk.
    /// </summary>
    public ObservableCollection<IDeviceInfo> Devices { get; set; }

    /// <summary>
    /// Gets the command used to switch to the time-saving option mode.
    /// </summary>
    public ICommand SwitchToTimeSavingOptionModeCommand { get; private set; }

    /// <summary>
    /// Gets the command to show the bulk configuration group popup.
    /// </summary>
    public ICommand ShowBulkConfigurationGroupPoupCommand { get; private set; }

    /// <summary>
    /// Gets the command used to switch to the bulk configuration mode.
    /// </summary>
    public ICommand SwitchToToBulkConfigurationModeCommand { get; private set; }

    /// <summary>
    /// Switches the device's time-saving option mode.
    /// </summary>
    /// <param name="obj">Object.</param>
    void SwitchToTimeSavingOptionMode(object obj)
    {
        // Each invocation toggles the mode, so the same command both enters and leaves bulk
        // configuration mode despite its name.
        IsInBulkConfigurationMode = !IsInBulkConfigurationMode;
    }

    /// <summary>
    /// Shows the bulk configuration group popup.
    /// </summary>
    /// <param name="obj">An object that represents the data to be used in the popup.</param>
    void ShowBulkConfigurationGroupPoup(object obj)
    {
        if (_devicesViewModel.FilteredDevices.FirstOrDefault(d =>
        {
            // The selected check runs over FilteredDevices, so a selected device hidden by the
            // current filter does not count toward opening the popup.
            return (d as DeviceInfoViewModel).IsSelectedForConfiguration;
        }) != null)
        {
            // Opens as a popup only when at least one listed device is selected; the returned task
            // is not awaited, so the command returns before navigation completes.
            NavigationService.NavigateToAsync<SelectConfigurationGroupViewModel>(DisplayType.Popup);
        }
        else
        {
            // The empty third argument is passed where the other arguments are a title, message
            // and button name, leaving only the OK button text set.
            DialogService.ShowMessage(AppResources.TitleNoDeviceSelectedForConfiguration, AppResources.MessageNoDeviceSelectedForConfiguration, "", AppResources.ButtonNameOk);
        }
    }
}
