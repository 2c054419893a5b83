/*
 * An animated bordered view for one device, whose name and model number are bindable properties a
 * parent can set through data binding; the getters and setters only wrap GetValue and SetValue.
 */
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters.PIDConverters;

namespace NordeTor.UI.Views.BulkConfiguration;

public partial class SelectDeviceView : AnimatedBorder
{
    /// <summary>
    /// Defaults to an empty string, not null.
    /// </summary>
    public static readonly BindableProperty DeviceNameProperty =
        BindableProperty.Create(nameof(DeviceName), typeof(string), typeof(SelectDeviceView), string.Empty);

    /// <summary>
    /// Defaults to zero until bound.
    /// </summary>
    public static readonly BindableProperty DeviceModelNumberProperty =
        BindableProperty.Create(nameof(DeviceModelNumber), typeof(short), typeof(SelectDeviceView), default(short));

    public SelectDeviceView()
    {
        InitializeComponent();
    }

    public string DeviceName
    {
        get => (string)GetValue(DeviceNameProperty);
        set => SetValue(DeviceNameProperty, value);
    }

    public short DeviceModelNumber
    {
        get => (short)GetValue(DeviceModelNumberProperty);
        set => SetValue(DeviceModelNumberProperty, value);
    }
}
