using Newtonsoft.Json;
using NordeTor.BL.Extensions;
using LorraVex.Abstractions.Sensors;
using LorraVex.HOBO;
using LorraVex.Sensors;
using Microsoft.Maui.Graphics;

namespace NordeTor.UI.Models.Chart;

/// <summary>
/// Chart data to hold responses.
/// </summary>
public class ChartData : ObservableObject
{
    #region Private Fields
    /// <summary>
    /// Backing fields for properties that raise change notifications for chart bindings.
    /// </summary>
    private bool _visible;
    private bool _isYAxisVisible;
    private Color _color;
    private string _title;
    private string _units;
    private bool _oppositePosition;
    private bool _isStatisticalData;
    private string _legendDisplayText;
    private string _deviceDisplayName;
    private CircularObservableCollection<IReading> _chartDataPoint;
    #endregion

    #region Public Properties

    /// <summary>
    /// Plain property with no change notification, unlike the bound properties below.
    /// </summary>
    public string Tag { get; set; }

    /// <summary>
    /// Gets or sets group ID of a data series
    /// </summary>
    public int GroupId { get; set; }

    /// <summary>
    /// Gets or sets Ordinal value of a channel
    /// </summary>
    public int Ordinal { get; set; }

    /// <summary>
    /// Gets or sets is visible
    /// </summary>
    public bool Visible
    {
        // Always raises a change notification, even when the value is unchanged, unlike the
        // SetProperty setters.
        get => _visible;
        set
        {
            _visible = value;
            OnPropertyChanged(nameof(Visible));
        }
    }

    public bool IsYAxisVisible
    {
        get => _isYAxisVisible;
        set => SetProperty(ref _isYAxisVisible, value);
    }

    /// <summary>
    /// Gets or sets color of a channel
    /// </summary>
    public Color Color
    {
        get => _color;
        set => SetProperty(ref _color, value);
    }

    /// <summary>
    /// Gets or sets stroke thickness of a series
    /// </summary>
    public int SeriesStrokeThickness { get; set; } = 4;

    /// <summary>
    /// Gets or sets title of a channel or series
    /// </summary>
    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// Gets or sets units of a channel
    /// </summary>
    public string Units
    {
        get => _units;
        set => SetProperty(ref _units, value);
    }

    /// <summary>
    /// Gets or sets Si unit of a channel
    /// </summary>
    public string SiUnit { get; set; }

    /// <summary>
    /// Gets or sets Us unit of a channel
    /// </summary>
    public string UsUnit { get; set; }

    /// <summary>
    /// Gets or sets channel type of a channel
    /// </summary>
    public SensorType ChannelType { get; set; }

    /// <summary>
    /// Gets or sets ux90 channel type of sensors
    /// </summary>
    public UX90ChannelType UX90ChannelType { get; set; }

    public bool OppositePosition
    {
        get => _oppositePosition;
        set => SetProperty(ref _oppositePosition, value);
    }

    public bool IsStatisticalData
    {
        get => _isStatisticalData;
        set => SetProperty(ref _isStatisticalData, value);
    }

    public string LegendDisplayText
    {
        get => _legendDisplayText;
        set => SetProperty(ref _legendDisplayText, value);
    }

    /// <summary>
    /// Gets or sets type of the chart channel (X axis or Y axis).
    /// </summary>
    public ChartType AxisType { get; set; }

    /// <summary>
    /// Gets or sets a serial number of the device.
    /// </summary>
    public string DeviceSN { get; set; }

    /// <summary>
    /// Gets or sets a name of the device.
    /// </summary>
    public string DeviceName { get; set; }

    /// <summary>
    /// Gets or sets a device display name in the format serialnumber (name).
    /// </summary>
    public string DeviceDisplayName
    {
        get => _deviceDisplayName;
        set => SetProperty(ref _deviceDisplayName, value);
    }

    /// <summary>
    /// Not observable; changes after binding are not pushed to the chart.
    /// </summary>
    public int ChannelNumber { get; set; }

    /// <summary>
    /// Gets or sets the data points of the series.
    /// </summary>
    [JsonIgnore] public CircularObservableCollection<IReading> ChartDataPoint
    {
        // Excluded from JSON, so serialised chart settings never carry the readings.
        get => _chartDataPoint;
        set => SetProperty(ref _chartDataPoint, value);
    }

    #endregion

    /// <summary>
    /// This method helps to add data to the data model.
    /// </summary>
    public void AddSensorData(DateTime time, double value)
    {
        // Throws if ChartDataPoint was never assigned, since nothing here creates the collection.
        // The third argument is always false for points added here.
        ChartDataPoint.Add(new DataReading(time, value, false));
    }
}
