/*
 * Dashboard tile that shows one channel's name, unit and latest reading. Setting ChartData copies
 * the legend text, binds the unit and hooks the data-point collection. Each newly added reading is
 * formatted off the UI thread and pushed back through the Dispatcher. Theme messages from the app
 * messenger redraw the border from the channel's color.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Models.Chart;
using LorraVex.HOBO;
using Colors = Microsoft.Maui.Graphics.Colors;
namespace NordeTor.UI.Controls.Dashboard;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Odometer : NordeTor.UI.Controls.Components.AnimatedBorder
{
    public static BindableProperty ChartDataProperty = BindableProperty.Create(nameof(ChartData), typeof(ChartData), typeof(Odometer), null, BindingMode.TwoWay, null, OnChartDataChanged);
    /// <summary>
    /// "__" is what the tile shows until the first reading arrives.
    /// </summary>
    public static BindableProperty ChannelValueProperty = BindableProperty.Create(nameof(ChannelValue), typeof(string), typeof(Odometer), "__", BindingMode.TwoWay);
    public static BindableProperty ChannelUnitProperty = BindableProperty.Create(nameof(ChannelUnit), typeof(string), typeof(Odometer), null, BindingMode.TwoWay);
    public static BindableProperty ChannelNameProperty = BindableProperty.Create(nameof(ChannelName), typeof(string), typeof(Odometer), null, BindingMode.TwoWay);

    /// <summary>
    /// Kept so the handler can be detached from the old collection when ChartData is replaced.
    /// </summary>
    private NotifyCollectionChangedEventHandler _chartDataPointHandler;

    public Odometer()
    {
        InitializeComponent();

        // Both theme messages lead to SetBorderAndColor.
        GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>(ThemeChangeHandler);
        GalraLio.AppMessenger.Subscribe<LoadThemeMessage>(HandleNewTheme);
    }

    public ChartData ChartData { get => (ChartData)GetValue(ChartDataProperty); set => SetValue(ChartDataProperty, value); }
    private static void OnChartDataChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is Odometer control)
        {
            if (oldValue is ChartData oldData && control._chartDataPointHandler != null)
            {
                oldData.ChartDataPoint.CollectionChanged -= control._chartDataPointHandler;
                control._chartDataPointHandler = null;
            }
            if (newValue is ChartData data)
            {
                control.ChannelName = data.LegendDisplayText;
                // Units is bound, not copied, so later unit changes show up; the name is copied
                // only once, at this point.
                control.SetBinding(ChannelUnitProperty, new Binding()
                {
                    Path = nameof(data.Units),
                    Source = data
                });
                // A handler is added each time ChartData is set, and the one on the previous
                // ChartData is removed above.
                data.ChartDataPoint.CollectionChanged += control._chartDataPointHandler = (sender, args) =>
                {
                    // Formatting runs on a pool thread, so the property write below has to go
                    // through the Dispatcher.
                    _ = Task.Run(() =>
                    {
                        if (args.NewItems != null && args.NewItems.Count > 0)
                        {
                            // Count is used as a one-past-end index, so only the last item of a
                            // batch is shown; with three readings added at once, only the third
                            // appears.
                            int index = args.NewItems.Count;
                            if (args.NewItems[index - 1] is DataReading dataReading)
                            {
                                // NaN shows as "--". Other values get at most two decimals, so 3.1
                                // shows as "3.1" and 7.0 as "7".
                                control.Dispatcher.Dispatch(() => control.ChannelValue = double.IsNaN(dataReading.Value) ? "--" : dataReading.Value.ToString("0.##"));
                            }
                        }
                    });
                };
            }
        }
    }
    public string ChannelValue { get => (string)GetValue(ChannelValueProperty); set => SetValue(ChannelValueProperty, value); }

    public string ChannelUnit { get => (string)GetValue(ChannelUnitProperty); set => SetValue(ChannelUnitProperty, value); }
    public string ChannelName { get => (string)GetValue(ChannelNameProperty); set => SetValue(ChannelNameProperty, value); }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

    }
    private void HandleNewTheme(LoadThemeMessage obj)
    {
        SetBorderAndColor(obj.NewTheme);
    }
    private void ThemeChangeHandler(ThemeChangedMessage message)
    {
        SetBorderAndColor(message.NewTheme);
    }

    /// <summary>
    /// The stroke comes from ChartData.Color, not from the theme; nothing changes while ChartData
    /// is null.
    /// </summary>
    public void SetBorderAndColor(Theme newTheme)
    {
        if (ChartData != null)
        {
            // A color with any zero channel, such as pure red (1, 0, 0), leaves the current stroke
            // in place.
            if (ChartData.Color.Red != 0 && ChartData.Color.Green != 0 && ChartData.Color.Blue != 0)
            {
                Stroke = (Brush)ChartData.Color;
            }
        }
    }
}
