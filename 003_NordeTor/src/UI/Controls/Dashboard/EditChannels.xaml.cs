using System.Windows.Input;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using LorraVex;
using LorraVex.Sensors;
using System.Text.RegularExpressions;
using NordeTor.UI.Controls.Components;
using System.Diagnostics.CodeAnalysis;

namespace NordeTor.UI.Controls.Dashboard;

public partial class EditChannels : AnimatedBorder
{
    public static readonly BindableProperty ChannelFocusedProperty =
        BindableProperty.Create("ChannelFocused",
            typeof(ICommand),
            typeof(EditChannels));

    public static BindableProperty ChartDataSourceProperty =
        BindableProperty.Create("ChartDataSource",
            typeof(List<ChartData>),
            typeof(EditChannels));

    public static BindableProperty DeviceNameProperty =
        BindableProperty.Create("DeviceName",
            typeof(string),
            typeof(EditChannels),
            string.Empty);

    private string _oldTextPutBack;

    // The channel whose name each field shows: the list hands its rows on to the next widget's channels.
    private readonly Dictionary<Entry, ChartData> _channelShown = new();

    public EditChannels()
    {
        InitializeComponent();
    }

    public ICommand ChannelFocused
    {
        get => (ICommand)GetValue(ChannelFocusedProperty);
        set => SetValue(ChannelFocusedProperty, value);
    }

    public List<ChartData> ChartDataSource
    {
        get => (List<ChartData>)GetValue(ChartDataSourceProperty);
        set => SetValue(ChartDataSourceProperty, value);
    }

    public string DeviceName
    {
        get => (string)GetValue(DeviceNameProperty);
        set => SetValue(DeviceNameProperty, value);
    }

    private void LegendDisplayTextChanged(object sender, TextChangedEventArgs e)
    {
        // TextChanged can carry a null new value; nothing is checked or stored then.
        if (e.NewTextValue == null) return;
        // The old text that a refused name puts back is not checked again.
        if (e.NewTextValue == _oldTextPutBack)
        {
            _oldTextPutBack = null;
            return;
        }
        var entry = sender as Entry;
        var chartData = entry.BindingContext as ChartData;
        if (chartData is null) return;

        // A row handed another channel loads that channel's name before the field's
        // BindingContextChanged: not typing, it is kept as stored.
        if (_channelShown.GetValueOrDefault(entry) != chartData) return;

        // A null old value (the Entry's first text is caught above, as a hand-over) is typing into a
        // channel with no name yet. It is kept; putting the old text back would empty the name, and
        // the two-way binding would store that.
        if (e.OldTextValue == null) return;

        // More than 40 characters puts the old text back, so pasted text that would go past 40 is
        // dropped whole rather than cut short. Only a longer text than the old one is refused: a
        // name stored over 40 may get shorter, and putting it back is not refused in turn.
        if (entry.Text.Length > 40 && entry.Text.Length > e.OldTextValue.Length)
        {
            entry.Text = e.OldTextValue;
            return;
        }

        // Keeps the new text only if it has none of * | : " < > ? / \; otherwise the Entry is set
        // back to the old text, which raises TextChanged again with that text (once the current
        // TextChanged is done), not checked again.
        if (!Regex.IsMatch(e.NewTextValue, "[*|:\"<>?/\\\\]"))
        {
            chartData.LegendDisplayText = e.NewTextValue;
            return;
        }

        _oldTextPutBack = e.OldTextValue;
        entry.Text = e.OldTextValue;
    }

    private void LegendBindingContextChanged(object sender, EventArgs e)
    {
        var entry = sender as Entry;
        _channelShown[entry] = entry.BindingContext as ChartData;
    }

    private void LegendDisplayTextUnfocused(object sender, FocusEventArgs e)
    {
        var entry = sender as Entry;
        var chartData = entry.BindingContext as ChartData;
        if (chartData is null) return;

        // An empty or null name is never kept: leaving the field restores
        // "{DeviceSN}-{MeasurementType}", e.g. "20512345-Temperature".
        if (string.IsNullOrEmpty(entry.Text))
        {
            chartData.LegendDisplayText = GetDefaultChannelName(chartData);
        }
    }

    private string GetDefaultChannelName(ChartData chartData)
    {
        var sensorSpec = NorsaFen.Current.GetSensorSpecBySensorType(chartData.ChannelType);
        // If no spec matches the channel type, the name ends in a bare hyphen.
        return $"{chartData.DeviceSN}-{sensorSpec?.MeasurementType}";
    }

    private void Entry_Focused(object sender, FocusEventArgs e)
    {
        // Passes this panel's BindingContext, not the focused channel.
        ChannelFocused?.Execute(BindingContext);
    }

    private void LabelBindingContextChanged(object sender, EventArgs e)
    {
            var titleLabel = sender as Label;
            var chartData = titleLabel.BindingContext as ChartData;
            if (chartData is null) return;

            // Indexes SensorLabels.STRING by the channel type's numeric value, so every type value
            // needs an entry there.
            titleLabel.Text = $"{SensorLabels.STRING[(int)chartData.ChannelType]} {AppResources.TitleName}";
    }
}
