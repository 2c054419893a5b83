/*
 * Observable models for bulk configuration. A Configuration pairs a device with a configuration
 * view model, and that view model is rebuilt each time Device is set. It also holds a summary
 * converted from a device into a post request. A ConfigurationGroup is a named, observable list of
 * these configurations.
 */
using System.Collections.ObjectModel;
using LorraVex;
using LorraVex.Cloud.Upload.Configuration;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using NordeTor.UI.ViewModels.DeviceDetails;

namespace NordeTor.UI.Models.BulkConfiguration;

public class Configuration : ObservableObject
{
    private IDevice _device;
    private ConfigurationViewModel _configurationViewModel;
    private ConfigurationPostRequest _configurationSummary;
    
    public string ConfigurationName { get; set; }

    public IDevice Device
    {
        get => _device;
        // Every set makes a new view model, so changes made in the previous one are dropped;
        // Device itself raises no change notification.
        set
        {
            _device = value;
            // SetProperty raises the change here, before SetupDevice runs, so listeners get the
            // new view model before it is set up.
            ConfigurationViewModel = new();
            ConfigurationViewModel.SetupDevice((_device));
        }
    }

    public ConfigurationViewModel ConfigurationViewModel
    {
        get => _configurationViewModel;
        private set => SetProperty(ref _configurationViewModel, value);
    }

    public ConfigurationPostRequest ConfigurationSummary
    {
        get => _configurationSummary;
        set => SetProperty(ref _configurationSummary, value);
    }

    /// <summary>
    /// update configuration summary after selecting configuration 
    /// </summary>
    public void UpdateConfigurationSummary(LorraVex.Devices.Device device)
    {
        // A converter is built on each call with the global logger; it maps the device's
        // properties onto a new ConfigurationPostRequest, which replaces the summary and raises
        // notification.
        var service = new DevicePropertyToObjectService<ConfigurationPostRequest>(NorsaFen.Current.Logger);
        ConfigurationSummary = service.Convert(device);
    }
}

public class ConfigurationGroup : ObservableObject
{
    private string _groupName;
    private ObservableCollection<Configuration> _configurations;

    public ConfigurationGroup()
    {
        // Starts with an empty collection so AddConfiguration works right after construction.
        Configurations = new ObservableCollection<Configuration>();
    }

    public ObservableCollection<Configuration> Configurations
    {
        get => _configurations;
        // Replacing the whole collection raises notification; items added to it later are reported
        // by the ObservableCollection itself.
        set => SetProperty(ref _configurations, value);
    }

    public string GroupName
    {
        get => _groupName;
        set => SetProperty(ref _groupName, value);
    }

    public void AddConfiguration(Configuration configuration)
    {
        Configurations.Add(configuration);
    }
}
