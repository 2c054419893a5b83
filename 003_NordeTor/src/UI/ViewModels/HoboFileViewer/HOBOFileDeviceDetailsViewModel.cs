/*
 * Shows a device's title, model, serial number, revision and group alongside a
 * ConfigurationViewModel set to HOBO-file view mode. SetupDevice registers the device as the
 * connected device in both the device service and the session, hands it to the configuration view
 * model, and then fills in the displayed fields. Close clears both registrations and hides the
 * dialog.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DeviceDetails;
using NordeTor.UI.ViewModels.Devices;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.HoboFileViewer;

public class HOBOFileDeviceDetailsViewModel : BaseViewModel
{
    #region Private Fields

    private string _title;
    private string _version;
    private string _groupName;
    private bool _isSetupInProgress;

    private short _modelNumber;
    private string _serialNumber;
    private bool _isLoading;

    #endregion Private Fields

    #region Properties

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public string Version
    {
        get => _version;
        set => SetProperty(ref _version, value);
    }

    public string GroupName
    {
        get => _groupName;
        set => SetProperty(ref _groupName, value);
    }

    /// <summary>
    /// Icon glyph chosen from ModelNumber.
    /// </summary>
    public string DeviceImageSource => AppUtilities.GetFontIconForDevice(ModelNumber);

    public short ModelNumber
    {
        get => _modelNumber;
        set => SetProperty(ref _modelNumber, value);
    }

    public string SerialNumber
    {
        get => _serialNumber;
        set => SetProperty(ref _serialNumber, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public ConfigurationViewModel ConfigurationViewModel { get; private set; }

    #endregion Properties

    #region Commands

    public ICommand CloseCommand { get; private set; }

    /// <summary>
    /// Clears the connected device from the device service and from the session, the two places
    /// SetupDevice sets it, and then hides the dialog.
    /// </summary>
    private async Task Close()
    {
        Bootstrapper.Container.GetInstance<IDeviceService>().ConnectedDevice = null;
        GalraLio.Session.ConnectedDevice = null;
        await NavigationService.HideDialog();
    }

    #endregion Commands

    #region Constructors

    public HOBOFileDeviceDetailsViewModel()
    {
        CloseCommand = new AsyncCommand(Close);
        ConfigurationViewModel = new ConfigurationViewModel()
        {
            IsHoboFileViewMode = true
        };
    }

    #endregion Constructors

    #region Public Methods

    /// <summary>
    /// Returns at once if a setup is already running. An exception is logged, and any fields set
    /// before it keep their values. The flag is cleared in finally so that later calls still run.
    /// </summary>
    public void SetupDevice(IDevice device)
    {
        if (_isSetupInProgress)
        {
            return;
        }
        ConfigurationViewModel.IsHoboFileViewMode = true;
        try
        {
            _isSetupInProgress = true;
            Bootstrapper.Container.GetInstance<IDeviceService>().ConnectedDevice = device as Device;
            GalraLio.Session.ConnectedDevice = new DeviceInfoViewModel(device);
            ConfigurationViewModel.SetupDevice(device);
            // The title falls back to the serial number when the description is missing or empty.
            Title = device.Properties.Description == null || string.IsNullOrEmpty(device.Properties.Description.Value) ? device.Properties.SerialNumber.Value : device.Properties.Description.Value;
            ModelNumber = device.Properties.ModelNumber.Value;
            SerialNumber = device.Properties.SerialNumber.Value;
            Version = device.FormattedRevision();
            GroupName = device.Properties.GroupName.Value;
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this, e.Message, "", "SetupDevice");
        }
        finally
        {
            _isSetupInProgress = false;
        }
    }

    #endregion Public Methods
}
