/*
 * Row model for one device in bulk data-plan configuration, holding its name, serial number and
 * plan, with change-notifying flags for plan presence, configuration error and its text, and
 * whether the row is enabled.
 */
using NordeTor.UI.Models.Database;
using LorraVex.Common;

namespace NordeTor.UI.Models.BulkConfiguration;

public class BulkConfigureNGHLDataPlan : ObservableObject
{
    public string DeviceName { get; set; }

    private bool _isDataPlanExist;
    public bool IsDataPlanExist
    {
        get => _isDataPlanExist;
        set => SetProperty(ref _isDataPlanExist, value);
    }

    //string for an error that was returned by a configuring a dp to a device
    public bool _isConfigError;
    private string _configError;

    public DataPlanDetailModel DataPlan { get; set; }

    /// <summary>
    /// Rows start enabled until set otherwise.
    /// </summary>
    private bool _isEnabled = true;

    public string SerialNumber { get; set; }

    public bool IsConfigError { get => _isConfigError;
        set => SetProperty(ref _isConfigError, value); }

    public string ConfigError
    {
        get => _configError;
        set => SetProperty(ref _configError, value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => SetProperty(ref _isEnabled, value);
    }

    /// <summary>
    /// Plain auto-property, so changing it raises no notification, unlike the bound flags above.
    /// </summary>
    public bool IsDataPlanActivatedinBulkConfig { get; set; }
}
