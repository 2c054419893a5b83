using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Converters;
using NordeTor.UI.Utilities;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Models.Chart;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Legends;
using OxyPlot.Maui.Skia;
using OxyPlot.Series;
using SkiaSharp;
using Syncfusion.Maui.Core.Internals;
using LorraVex;
using LorraVex.Logs;
using LorraVex.Abstractions.Sensors;
using LorraVex.Sensors;
using LorraVex.Utilities;
using OxyPlot.Annotations;

namespace NordeTor.UI.Controls.Chart;

public partial class SensorDataViewer : ContentView
{
    #region Properties

    /// <summary>
    /// The X _tick label color
    /// </summary>
    private Color? _tickLabelColor;

    /// <summary>
    /// The x axis identifier
    /// </summary>
    private const string xAxisId = "xAxis";

    /// <summary>
    /// Key of the hidden Y axis the events are drawn against when they have no axis of their own
    /// </summary>
    private const string _eventsAxisKey = "eventsAxes";

    /// <summary>
    /// Chart data source key mapped to the OxyChart
    /// </summary>
    public static readonly BindableProperty ChartDataSourceProperty =
        BindableProperty.Create(nameof(ChartDataSource), typeof(ObservableCollection<ChartData>),
            typeof(SensorDataViewer), null, BindingMode.TwoWay, propertyChanged: null);

    /// <summary>
    /// Chart events data source key mapped to the OxyChart
    /// </summary>
    public static readonly BindableProperty EventsSourceProperty =
        BindableProperty.Create(nameof(EventsSource), typeof(ObservableCollection<Event>),
            typeof(SensorDataViewer), new ObservableCollection<Event>(), BindingMode.TwoWay, propertyChanged: null);

    /// <summary>
    /// Primary axis Time zone identifier mapped to the OxyChart's X axis Time zone component
    /// </summary>
    public static readonly BindableProperty SourceTimeZoneProperty =
        BindableProperty.Create(nameof(SourceTimeZone), typeof(string), typeof(SensorDataViewer),
            null, BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Primary axis is toggle whether we should show X axis Time zone component
    /// </summary>
    public static readonly BindableProperty IsPrimaryAxisVisibleProperty =
        BindableProperty.Create(nameof(IsPrimaryAxisVisible), typeof(bool), typeof(SensorDataViewer),
            false, BindingMode.OneWay,
            propertyChanged: null);

    /// <summary>
    /// Chart name that generates image during export
    /// </summary>
    public static readonly BindableProperty ChartNameProperty =
        BindableProperty.Create(nameof(ChartName), typeof(string), typeof(SensorDataViewer), String.Empty,
            BindingMode.OneWay,
            propertyChanged: null);

    /// <summary>
    /// Device SN is mapped to the Chart
    /// </summary>
    public static readonly BindableProperty DeviceSNProperty =
        BindableProperty.Create(nameof(DeviceSN), typeof(string), typeof(SensorDataViewer),
            null, BindingMode.OneWay, propertyChanged: null);


    /// <summary>
    /// Primary axis grid line color
    /// </summary>
    public static readonly BindableProperty ChartGridLineColorProperty =
        BindableProperty.Create(nameof(ChartGridLineColor), typeof(Color), typeof(SensorDataViewer),
            Color.FromRgb(200, 201, 172), BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Primary axis time format
    /// </summary>
    public static readonly BindableProperty PrimaryAxisTimeFormatProperty =
        BindableProperty.Create(nameof(PrimaryAxisTimeFormat), typeof(string), typeof(SensorDataViewer),
            null, BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Toggle whether the chart should show events on Chart Line 
    /// </summary>
    public static readonly BindableProperty EventsVisibleProperty =
        BindableProperty.Create(nameof(EventsVisible), typeof(bool), typeof(SensorDataViewer), false,
            BindingMode.OneWay,
            propertyChanged: null);

    /// <summary>
    /// Axis Time zone source is setted to the label underneath sequece of the time (X coordinates) axis
    /// </summary>
    public static readonly BindableProperty AxisTimeZoneTitleProperty =
        BindableProperty.Create(nameof(AxisTimeZoneTitle), typeof(string), typeof(SensorDataViewer), null,
            BindingMode.OneWay,
            propertyChanged: null);

    /// <summary>
    /// A command or an action that will be called on initial render of chart
    /// </summary>
    public static readonly BindableProperty OnInitalRenderingCompletedCommandProperty =
        BindableProperty.Create(nameof(OnInitalRenderingCompletedCommand), typeof(ICommand), typeof(SensorDataViewer),
            null, BindingMode.OneWay, propertyChanged: null);
    
    /// <summary>
    /// Zoom toggle is used to indicate whether zoom is allowed or not on the OxyChart
    /// </summary>
    public static readonly BindableProperty AllowZoomProperty =
        BindableProperty.Create(nameof(AllowZoom), typeof(bool), typeof(SensorDataViewer), false,
            BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Legend display toggle to indicate whether the legend should be displayed or not
    /// </summary>
    public static readonly BindableProperty ShouldDisplayLegendProperty =
        BindableProperty.Create(nameof(ShouldDisplayLegend), typeof(bool), typeof(SensorDataViewer), false,
            BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Axis line display tripger toggle to indicate whether the Axis line should be displayed or not
    /// </summary>
    public static readonly BindableProperty IsPrimaryAxisTitleVisibleProperty =
        BindableProperty.Create(nameof(IsPrimaryAxisTitleVisible), typeof(bool), typeof(SensorDataViewer), true,
            BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// Display a message below the legend
    /// </summary>
    public static readonly BindableProperty MessageBelowLegendProperty =
        BindableProperty.Create(nameof(MessageBelowLegend), typeof(string), typeof(SensorDataViewer), String.Empty,
            BindingMode.OneWay, propertyChanged: null);

    public static readonly BindableProperty MessageBelowLegendColorProperty =
        BindableProperty.Create(nameof(MessageBelowLegendColor), typeof(Color), typeof(SensorDataViewer), Colors.Orange,
            BindingMode.OneWay, propertyChanged: null);

    /// <summary>
    /// The logger
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// This stops the chart update while we are refreshing the chart
    /// </summary>
    private bool _suspendUpdates;

    #endregion

    #region Constructor

    /// <summary>
    /// This is a chart viewer for the Sensor Viewer page
    /// </summary>
    public SensorDataViewer()
    {
        try
        {
            _logger = NorsaFen.Current.Logger;
            InitializeComponent();
            // _logger is assigned before the chart is built, so a catch reached from here can log.
            Content = GetOxyChart();
            
            axesPosition = AxisPosition.Left;
            positionTier = 0;

            // Only phones rotate between layouts that change the legend rule, so only phones
            // subscribe.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                DeviceDisplay.MainDisplayInfoChanged += DeviceDisplay_MainDisplayInfoChanged;
            }
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.Constructor: {ex.StackTrace}");
        }
    }

    private void DeviceDisplay_MainDisplayInfoChanged(object? sender, DisplayInfoChangedEventArgs e)
    {
        try
        {
            // Early(immediately after orientation changes) reset zoom when changing orientation is causing orientation issue, so adding safe check ensures this method to execute only when orientation changed.
            if (currentOrientation != e.DisplayInfo.Orientation)
            {
                currentOrientation = e.DisplayInfo.Orientation;
                ResetZoom();
            }
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.DeviceDisplay_MainDisplayInfoChanged: {ex.StackTrace}");
        }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Chart data source mapped to the OxyChart
    /// </summary>
    public ObservableCollection<ChartData> ChartDataSource
    {
        get => (ObservableCollection<ChartData>)GetValue(ChartDataSourceProperty);
        set => SetValue(ChartDataSourceProperty, value);
    }

    /// <summary>
    /// Chart events data source mapped to the OxyChart
    /// </summary>
    public ObservableCollection<Event> EventsSource
    {
        get => (ObservableCollection<Event>)GetValue(EventsSourceProperty);
        set => SetValue(EventsSourceProperty, value);
    }

    /// <summary>
    /// Primary axis Time zone identifier which is mapped to the OxyChart's X axis time zone
    /// </summary>
    public string SourceTimeZone
    {
        get => (string)GetValue(SourceTimeZoneProperty);
        set => SetValue(SourceTimeZoneProperty, value);
    }

    /// <summary>
    /// Primary axis is toggle whether we should show X axis Time zone component in OxyChart
    /// </summary>
    public bool IsPrimaryAxisVisible
    {
        get => (bool)GetValue(IsPrimaryAxisVisibleProperty);
        set => SetValue(IsPrimaryAxisVisibleProperty, value);
    }

    /// <summary>
    /// Chart name that generates image during export
    /// </summary>
    public string ChartName
    {
        get => (string)GetValue(ChartNameProperty);
        set => SetValue(ChartNameProperty, value);
    }

    /// <summary>
    /// The serial number of the device shown on the chart
    /// </summary>
    public string? DeviceSN
    {
        get => (string)GetValue(DeviceSNProperty);
        set => SetValue(DeviceSNProperty, value);
    }

    /// <summary>
    /// Primary axis Gridline color
    /// </summary>
    public Color ChartGridLineColor
    {
        get => (Color)GetValue(ChartGridLineColorProperty);
        set => SetValue(ChartGridLineColorProperty, value);
    }

    /// <summary>
    /// Primary axis time format
    /// </summary>
    public string? PrimaryAxisTimeFormat
    {
        get => (string)GetValue(PrimaryAxisTimeFormatProperty);
        set => SetValue(PrimaryAxisTimeFormatProperty, value);
    }

    /// <summary>
    /// Toggle whether the chart should show events on Chart Line 
    /// </summary>
    public bool EventsVisible
    {
        get => (bool)GetValue(EventsVisibleProperty);
        set => SetValue(EventsVisibleProperty, value);
    }

    /// <summary>
    /// Axis Time zone source is setted to the label underneath sequece of the time (X coordinates) axis
    /// </summary>
    public string? AxisTimeZoneTitle
    {
        get => (string)GetValue(AxisTimeZoneTitleProperty);
        set => SetValue(AxisTimeZoneTitleProperty, value);
    }

    /// <summary>
    ///  A command or an action that will be called on initial render of chart
    /// </summary>
    public ICommand? OnInitalRenderingCompletedCommand
    {
        get => (ICommand)GetValue(OnInitalRenderingCompletedCommandProperty);
        set => SetValue(OnInitalRenderingCompletedCommandProperty, value);
    }

    /// <summary>
    /// Zoom toggle is used to indicate whether zoom is allowed or not on the OxyChart
    /// </summary>
    public bool AllowZoom
    {
        get => (bool)GetValue(AllowZoomProperty);
        set => SetValue(AllowZoomProperty, value);
    }

    /// <summary>
    /// Legend display toggle to indicate whether the legend should be displayed or not
    /// </summary>
    public bool ShouldDisplayLegend
    {
        get => (bool)GetValue(ShouldDisplayLegendProperty);
        set => SetValue(ShouldDisplayLegendProperty, value);
    }

    /// <summary>
    /// Axis line display tripger toggle to indicate whether the Axis line should be displayed or not on all channels
    /// </summary>
    public bool IsPrimaryAxisTitleVisible
    {
        get => (bool)GetValue(IsPrimaryAxisTitleVisibleProperty);
        set => SetValue(IsPrimaryAxisTitleVisibleProperty, value);
    }

    public string? MessageBelowLegend
    {
        get => (string)GetValue(MessageBelowLegendProperty);
        set => SetValue(MessageBelowLegendProperty, value);
    }

    public Color MessageBelowLegendColor
    {
        get => (Color)GetValue(MessageBelowLegendColorProperty);
        set => SetValue(MessageBelowLegendColorProperty, value);
    }

    #endregion

    #region Private and Public Methods

    /* Oxy chart */

    /// <summary>
    /// Variable to holf oxy chart
    /// </summary>
    private PlotView? _oxyChart;

    /// <summary>
    /// Variable to hold oxy model
    /// </summary>
    private PlotModel _oxyPlotModel;

    /// <summary>
    /// This is position of the Axes
    /// </summary>
    private AxisPosition axesPosition;

    /// <summary>
    /// This index is used to change Position of Axes in oxychart
    /// </summary>
    private int positionTier;

    private DateTime singlePoint;

    /// <summary>
    /// Get oxy chart
    /// </summary>
    /// <returns>Oxy chart</returns>
    private View GetOxyChart()
    {
        try
        {
            _oxyPlotModel = new PlotModel
            {
                PlotAreaBorderColor = OxyColors.Transparent
            };
            
            _oxyChart = new PlotView
            {
                Model = _oxyPlotModel,
                BackgroundColor = (Color)Application.Current.Resources["TertiaryBGColor"],
                IsEnabled = true,
                IsMouseWheelEnabled = true
            };

            _oxyChart.DefaultTrackerTemplate = (ControlTemplate)Resources["oxyTrackerTemplate"];
            _oxyChart.SetBinding(PlotView.MessageBelowLegendProperty, new Binding
            {
                Path = "MessageBelowLegend",
                Source = this
            });

            AddPrimaryAxis(IsPrimaryAxisVisible);

            InvalidatePlotSafe();
            
            // The negative bottom margin pulls the device serial-number label closer to the chart
            // on every platform except iOS.
            if (DeviceInfo.Platform != DevicePlatform.iOS)
            {
                _oxyChart.Margin = new Thickness(0, 0, 0, -10);
            }

            // Loaded runs the initial-render command; Unloaded clears the series so they are not
            // kept in memory while the view is off screen.
            _oxyChart.Loaded += _oxyChart_Loaded;
            _oxyChart.Unloaded += _oxyChart_Unloaded;
            return EmbedChartAndDeviceSNLabel(_oxyChart);
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.GetOxychart: {ex.StackTrace}");
        }

        return new ContentView();
    }

    /// <summary>
    /// when View is unloaded clean the plot series that will release from memory
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void _oxyChart_Unloaded(object sender, EventArgs e)
    {
        try
        {
            // Only series are cleared; axes and legends stay until the next ResetZoom.
            _oxyPlotModel?.Series?.Clear();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer._oxyChart_Unloaded: {ex.StackTrace}");
        }
    }

    private void _oxyChart_Loaded(object sender, EventArgs e)
    {
        try
        {
            OnInitalRenderingCompletedCommand?.Execute(this);
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer._oxyChart_Loaded: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// This the X axis along the Time in the Y axis
    /// </summary>
    /// <param name="isVisible">if set to <c>true</c> [is visible].</param>
    private void AddPrimaryAxis(bool isVisible = true)
    {
        try
        {
            // SourceTimeZone is overwritten with the local zone, or UTC when the local zone has no
            // ID, each time the axis is built; a value bound from outside does not survive
            // ResetZoom.
            SourceTimeZone = !string.IsNullOrEmpty(TimeZoneInfo.Local?.Id)
                ? TimeZoneInfo.Local?.Id
                : TimeZoneInfo.Utc.Id;

            _oxyPlotModel.Axes.Add(
                new DateTimeAxis
                {
                    Key = xAxisId,
                    Title = IsPrimaryAxisTitleVisible ? AxisTimeZoneTitle ?? _primaryAxisTitle : string.Empty,
                    AxislineColor = ((Color)Application.Current.Resources["PrimaryTextColor"]).ToOxyColor(),
                    AxislineStyle = LineStyle.Solid,
                    IsAxisVisible = true,
                    TextColor = ((Color)Application.Current.Resources["PrimaryTextColor"]).ToOxyColor(),
                    StringFormat = _primaryAxisTimeFormat,
                    TitleColor = ((Color)Application.Current.Resources["PrimaryTextColor"]).ToOxyColor(),
                    TicklineColor = _tickLabelColor.ToOxyColor(),
                    MajorGridlineColor = ChartGridLineColor.ToOxyColor(),
                    MinorGridlineColor = ChartGridLineColor.ToOxyColor(),
                    MajorGridlineStyle = LineStyle.Solid,
                    MinorGridlineStyle = LineStyle.Dash,
                    Position = AxisPosition.Bottom,
                    TimeZone = TimeZoneInfo.FindSystemTimeZoneById(SourceTimeZone),
                });
            InvalidatePlotSafe();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.AddPrimaryAxis: {ex.StackTrace}");
        }
    }

    private string _primaryAxisTimeFormat = "hh:mm:ss tt\nMM/dd/yyyy";

    private string _primaryAxisTitle = "Time";

    /// <summary>
    /// Embeds the chart and device sn label.
    /// </summary>
    /// <param name="chart">The chart.</param>
    /// <returns></returns>
    private View EmbedChartAndDeviceSNLabel(PlotView chart)
    {
        try
        {
            var Grid = new Grid();
            Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var deviceSNLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0),
                VerticalOptions = LayoutOptions.Start,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Colors.Teal,
                Opacity = .6
            };
            deviceSNLabel.SetBinding(Label.TextProperty, new Binding
            {
                Path = nameof(DeviceSN),
                Source = this
            });
            Grid.Add(chart, 0, 0);
            Grid.Add(deviceSNLabel, 0, 1);
            return Grid;
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.EmbedChartAndDeviceSNLabel: {ex.StackTrace}");
        }

        return new ContentView();
    }

    /// <summary>
    /// Exports the chart.
    /// </summary>
    /// <param name="chartName">Name of the chart.</param>
    public void SaveAsImage(string chartName)
    {
        try
        {
            var fileService = Bootstrapper.Container.GetInstance<IFileService>();
            MainThread.BeginInvokeOnMainThread((async () =>
            {
                try
                {
                    // The image is captured and saved on the main thread. The whole stream is read
                    // into memory in one pass, so it must report its Length.
                    using (var stream = await _oxyChart.GetStreamAsync(Syncfusion.Maui.Core.ImageFileFormat.Png))
                    using (var reader = new BinaryReader(stream))
                    {
                        byte[] bytes = reader.ReadBytes((int)stream.Length);
                        await fileService.PickSaveFile(bytes, chartName, "Images");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Debug($"SensorDataViewer.SaveAsImage: {ex.StackTrace}");
                }
            }));
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.SaveAsImage: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Updates the data.
    /// </summary>
    public void UpdateData()
    {
        try
        {
            if (Content is null)
            {
                // A replacement chart is built later on the main thread, but the model is used
                // right away below with whatever _oxyPlotModel holds at the moment.
                MainThread.BeginInvokeOnMainThread(() => { Content = GetOxyChart(); });
            }

            // Series are cleared before the background rebuild so the new series are not added
            // next to the old ones.
            _oxyPlotModel.Series?.Clear();
            UpdateChartData();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.UpdateData: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Resets the Charts
    /// </summary>
    public void ResetZoom()
    {
        try
        {
            if (Content is null)
            {
                MainThread.BeginInvokeOnMainThread(() => { Content = GetOxyChart(); });
            }

            if (Content is not null)
            {
                // A full redraw: series, axes and legends are cleared, and the time axis is added
                // before the channel axes, because the channel series bind to xAxisId.
                _oxyPlotModel.Series?.Clear();
                _oxyPlotModel.Axes?.Clear();
                _oxyPlotModel.Legends?.Clear();

                InvalidatePlotSafe();
                AddPrimaryAxis();
                DrawChannelAxes();
            }
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.ResetZoom: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Updates the time zone.
    /// </summary>
    /// <param name="timeZoneChangedEventArgs">The time zone changed event arguments.</param>
    public void UpdateTimeZone(TimeZoneChangedEventArgs timeZoneChangedEventArgs)
    {
        TimeZoneInfo.ClearCachedData();
        ResetZoom();
    }

    /// <summary>
    /// Suspends the updates.
    /// </summary>
    public void SuspendUpdates()
    {
        // Setting the flag changes nothing else in this class.
        _suspendUpdates = true;
    }

    /// <summary>
    /// Resumes the updates.
    /// </summary>
    public void ResumeUpdates()
    {
        _suspendUpdates = false;
    }

    /// <summary>
    /// Clears the chart.
    /// </summary>
    public void ClearChart()
    {
        try
        {
            _oxyChart.ClearLogicalChildren();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.ClearChart: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Disposes this instance.
    /// </summary>
    public void Dispose()
    {
        try
        {
            // After this, methods that use _oxyChart, such as SaveAsImage and ClearChart, reach a
            // null reference.
            _oxyChart = null;
            ((Microsoft.Maui.Controls.Element)Content)?.ClearLogicalChildren();
            Content = null;
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.Dispose: {ex.StackTrace}");
        }
    }

    protected override void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        try
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ChartDataSource):
                {
                    if (ChartDataSource is not null)
                    {
                        ResetZoom();
                    }

                    break;
                }
                case nameof(AxisTimeZoneTitle):
                {
                    // The bottom axis is the time axis added by AddPrimaryAxis. If the axes are
                    // empty at this moment, FirstOrDefault returns null and the catch swallows the
                    // exception.
                    _oxyPlotModel.Axes
                        .FirstOrDefault(x => x.Position == AxisPosition.Bottom).Title = AxisTimeZoneTitle;
                    break;
                }
                case nameof(EventsSource):
                {
                    if (EventsSource != null)
                    {
                        if (_oxyPlotModel is not null)
                        {
                            DrawEventsOnChart();
                        }
                    }

                    break;
                }
                case nameof(MessageBelowLegend):
                case nameof(MessageBelowLegendColor):
                {
                    // These two properties need only the base notification above, which bindings
                    // such as the PlotView's MessageBelowLegend binding rely on.
                    break;
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.OnPropertyChanged: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Draw X axis along with subsequence and Y axis vertically with each axis for a corresponding Channel
    /// </summary>
    private void DrawChannelAxes()
    {
        try
        {
            int chartDataPoints = 0;
            // The position state is reset because DrawChannelAxes runs after the axes have been
            // cleared; stale values would start the first axis on the wrong side or tier.
            positionTier = 0;
            axesPosition = AxisPosition.Left;

            // The legend shows only on desktop, on tablets, or on a phone in portrait; a phone in
            // landscape has no room for it. This rule is repeated in DrawEventsOnChart and the two
            // must stay in step.
            bool isLegendVisible = ShouldDisplayLegend &&
                                   (DeviceInfo.Platform == DevicePlatform.WinUI ||
                                    DeviceInfo.Platform == DevicePlatform.MacCatalyst ||
                                    DeviceInfo.Idiom == DeviceIdiom.Tablet ||
                                    DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait);

            if (ChartDataSource is not null && ChartDataSource.Any(x => x.Visible))
            {
                foreach (var channel in ChartDataSource.Where(x => x.Visible).ToList())
                {
                    // These channel types are matched by Tag rather than ChannelType when the axis
                    // is chosen.
                    bool isChannelTypeNull = channel.ChannelType == SensorType.CalculatedWet ||
                                             channel.ChannelType == SensorType.CalculatedDry ||
                                             channel.ChannelType == SensorType.State;

                    //this will prevent IndexOufOfBoundException thrown for concurrent access
                    lock (_oxyPlotModel.SyncRoot)
                    {
                        // Draw Y axes for each sensor selected by User
                        string key;
                        ChartData axisChannel;
                        if (channel.ChannelType == SensorType.Alarm)
                        {
                            // The first channel with the same Ordinal supplies the alarm axis
                            // title and colour. If no channel matches, this is null and the loop
                            // ends in the catch, leaving the axes and series drawn so far.
                            axisChannel = ChartDataSource.FirstOrDefault(x => x.Ordinal == channel.Ordinal);
                            key = axisChannel.Title;
                        }
                        else
                        {
                            axisChannel = ChartDataSource.FirstOrDefault(x =>
                                isChannelTypeNull ? x.Tag == channel.Tag : x.ChannelType == channel.ChannelType);
                            // Channels of the same ChannelType share one Y axis keyed by the type
                            // name. Calculated and State channels are keyed by Tag instead,
                            // because their type would merge unrelated channels; Alarm channels
                            // are keyed by Title.
                            key = isChannelTypeNull ? channel.Tag : channel.ChannelType.ToString();
                        }

                        if (!_oxyPlotModel.Axes.Any(x => x.Key == key))
                        {
                            LinearAxis axis = new LinearAxis
                            {
                                Title = axisChannel.Title,
                                Position = axesPosition,
                                Key = key,
                                TicklineColor = axisChannel.Color.ToOxyColor(),
                                TextColor = axisChannel.Color.ToOxyColor(),
                                TitleColor = axisChannel.Color.ToOxyColor(),
                                AxislineColor = axisChannel.Color.ToOxyColor(),
                                TickStyle = TickStyle.Inside,
                                MajorGridlineColor = OxyColors.Gray,
                                MajorGridlineStyle = (ChartDataSource?.FirstOrDefault(x => x.Visible)?.Title
                                    .Equals(channel.Title) ?? false)
                                    ? LineStyle.Solid
                                    : LineStyle.None,
                                PositionTier = positionTier,
                                AxislineStyle = LineStyle.Solid,
                            };

                            if (axisChannel.AxisType == ChartType.Time)
                            {
                                /* Special case when the user add temperature time chart to the graph*/
                                axis.LabelFormatter = (a) =>
                                {
                                    // The value is read as seconds: 3725.5 is shown as
                                    // "01:02:05.50". The hh part wraps past 24 hours because the
                                    // days component is not printed.
                                    TimeSpan time = TimeSpan.FromSeconds(a);
                                    return time.ToString(@"hh\:mm\:ss\.ff");
                                };
                            }

                            _oxyPlotModel.Axes.Add(axis);
                            // Each new Y axis goes on the side opposite the previous one. A
                            // channel that reuses an existing key does not flip the side.
                            axesPosition = axesPosition == AxisPosition.Left
                                ? AxisPosition.Right
                                : AxisPosition.Left;
                        }

                        // Digital-input and switch channels change in discrete steps, so they draw
                        // as stair steps with a thicker line instead of interpolated lines.
                        if (channel.UX90ChannelType is UX90ChannelType.DIIN
                            or UX90ChannelType.SWITCH)
                        {
                            StairStepSeries dataPointsSeries = new StairStepSeries
                            {
                                SelectionMode = OxyPlot.SelectionMode.Single,
                                Title = channel.LegendDisplayText ?? "Y",
                                Color = channel.Color.ToOxyColor(),
                                YAxisKey = key,
                                XAxisKey = xAxisId,
                                StrokeThickness = 1.5,
                                RenderInLegend = isLegendVisible
                            };

                            if (channel.ChartDataPoint != null)
                            {
                                channel.ChartDataPoint.ForEach(x =>
                                {
                                    chartDataPoints++;
                                    // Records the time of the most recent point for the
                                    // single-point case above. A null item falls back to default
                                    // here but still throws on x.Time in the next statement.
                                    singlePoint = x?.Time ?? default;
                                    dataPointsSeries.Points.Add(
                                        new DataPoint(DateTimeAxis.ToDouble(x.Time), x.Value));
                                });
                            }
                            _oxyPlotModel.Series.Add(dataPointsSeries);
                        }
                        else
                        {
                            LineSeries dataPointsSeries = new LineSeries
                            {
                                SelectionMode = OxyPlot.SelectionMode.Single,
                                Title = channel.Title ?? "Y",
                                Color = channel.Color.ToOxyColor(),
                                YAxisKey = key,
                                XAxisKey = xAxisId,
                                StrokeThickness = 1,
                                RenderInLegend = isLegendVisible
                            };

                            if (channel.ChartDataPoint != null)
                            {
                                channel.ChartDataPoint.ForEach(x =>
                                {
                                    chartDataPoints++;
                                    singlePoint = x?.Time ?? default;
                                    dataPointsSeries.Points.Add(
                                        new DataPoint(DateTimeAxis.ToDouble(x.Time), x.Value));
                                });
                            }
                            _oxyPlotModel.Series.Add(dataPointsSeries);
                        }

                        // The tier is half the number of non-bottom axes (integer division), so
                        // axes fill in pairs: 1 axis gives tier 0, 2 give tier 1, 3 give tier 1, 4
                        // give tier 2. Together with the Left/Right toggle, every second new axis
                        // moves one tier further out.
                        positionTier = _oxyPlotModel.Axes.Where(x => x.Position != AxisPosition.Bottom).Count() / 2;
                        InvalidatePlotSafe();
                    }

                    var xAxis = _oxyPlotModel.Axes
                        .Where(x => x.Position == AxisPosition.Bottom)
                        .FirstOrDefault();

                    // With exactly one point across all visible channels the time axis would have
                    // zero span, so it is clamped to ten minutes either side of that point. The
                    // count runs over every channel seen so far, so the check only takes effect
                    // while the total is still 1.
                    if(chartDataPoints == 1)
                    {
                        xAxis.AbsoluteMinimum = DateTimeAxis.ToDouble(singlePoint.AddMinutes(-10));
                        xAxis.AbsoluteMaximum = DateTimeAxis.ToDouble(singlePoint.AddMinutes(10));
                        InvalidatePlotSafe();
                    }
                }

                if (isLegendVisible)
                {
                    //get the value of device which is tablet or false if otherwise which is desktop device
                    bool isTablet = DeviceInfo.Platform == DevicePlatform.WinUI ||
                                    DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ||
                                    DeviceInfo.Idiom == DeviceIdiom.Tablet;

                    _oxyPlotModel.Legends.Add(new OxyPlot.Legends.Legend()
                    {
                        LegendBackground = OxyColor.FromAColor(220, OxyColors.White),
                        LegendBorder = OxyColors.Black,
                        LegendBorderThickness = 1,
                        LegendPlacement = OxyPlot.Legends.LegendPlacement.Outside,
                        LegendPosition =
                            isTablet
                                ? OxyPlot.Legends.LegendPosition.RightTop
                                : OxyPlot.Legends.LegendPosition.BottomCenter,
                        LegendOrientation =
                            isTablet
                                ? OxyPlot.Legends.LegendOrientation.Vertical
                                : OxyPlot.Legends.LegendOrientation.Horizontal,
                        LegendLineSpacing = 5,
                        LegendMaxWidth = 1000,
                        LegendFontSize = DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ? 12 : 10,
                    });
                }
            }
            else
            {
                _oxyPlotModel.Axes.Where(x => x.Key != xAxisId).ToList().Clear();
                InvalidatePlotSafe();
            }

            // Events are redrawn after every axis rebuild because ResetZoom clears all series,
            // including the event scatter series.
            DrawEventsOnChart();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.DrawChannelAxes: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Draws the visible events on the chart as scatter series, one series per event code
    /// </summary>
    private void DrawEventsOnChart()
    {
        try
        {
            if (EventsSource.Any(x => x.IsVisible))
            {
                bool isLegendVisible = ShouldDisplayLegend && (DeviceInfo.Platform == DevicePlatform.WinUI ||
                                                               DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst ||
                                                               DeviceInfo.Idiom == DeviceIdiom.Tablet ||
                                                               DeviceDisplay.MainDisplayInfo.Orientation == DisplayOrientation.Portrait);
                /* This will get all the Eventseries that is showing with Legend and will compare with the incoming Event series and if it matches it will show only the ones that are remaining */
                string[] visibleSeriesGroup = EventsSource.Where(x => x.IsVisible)
                    .GroupBy(x => x.EventCode)
                    .Select(x => x.Key.ToString()).ToArray();

                // Events with no usable axis key of their own are plotted against this hidden
                // shared axis, which is created once and reused.
                if (!_oxyPlotModel.Axes.Any(x => x.Key == _eventsAxisKey))
                {
                    _oxyPlotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
                    {
                        Key = _eventsAxisKey,
                        TextColor = OxyColors.Transparent,
                        TickStyle = TickStyle.Inside,
                        MajorGridlineColor = OxyColors.Transparent,
                        MajorGridlineStyle = LineStyle.None,
                        AxislineStyle = LineStyle.None,
                        IsAxisVisible = false
                    });
                }

                List<string> existingEventSeries = _oxyPlotModel.Series.Where(x => x.GetType() == typeof(ScatterSeries))
                    .GroupBy(x => x.SeriesGroupName)
                    .Select(x => x.Key).ToList();
                IEnumerable<string> obsoleteEventSeriesExceptEventCode = _oxyPlotModel.Series
                    .Where(x => x.GetType() == typeof(ScatterSeries) &&
                                !x.SeriesGroupName.IsEqualsToAny(visibleSeriesGroup))
                    .GroupBy(x => x.SeriesGroupName)
                    .Select(x => x.Key);
                if (obsoleteEventSeriesExceptEventCode.Any())
                {
                    foreach (var item in obsoleteEventSeriesExceptEventCode)
                    {
                        // Every scatter series in a group that is no longer visible is removed,
                        // and the group is dropped from the list of existing ones so it is not
                        // treated as already drawn.
                        while (_oxyPlotModel.Series.Any(x => x.GetType() == typeof(ScatterSeries) && x.SeriesGroupName == item))
                        {
                            var item1 = _oxyPlotModel.Series.FirstOrDefault(x =>
                                x.GetType() == typeof(ScatterSeries) && x.SeriesGroupName == item);
                            _oxyPlotModel.Series.Remove(item1);
                        }

                        existingEventSeries.Remove(item);
                    }
                }

                // Only codes that have no scatter series yet are built, so repeat calls do not
                // duplicate event series that are already on the chart.
                IEnumerable<string> doesEventSeriesExists = visibleSeriesGroup.Except(existingEventSeries);

                if (doesEventSeriesExists.Any())
                {
                    foreach (var seriesID in doesEventSeriesExists)
                    {
                        // The series ID is the string form of the event code, so it is parsed back
                        // with Convert.ToInt16; codes outside the Int16 range make this throw and
                        // end the method in the catch.
                        Event anEvent = EventsSource.First(x => x.EventCode == Convert.ToInt16(seriesID));

                        ScatterSeries scatterSeries =
                            anEvent.EventIconType.GetScatterSeriesFromIconType(anEvent.EventColor);

                        var axisKey = anEvent.EventTag;

                        /* This will check whether the axis already addded if not created and added the axis*/
                        if (!string.IsNullOrWhiteSpace(axisKey) && !_oxyPlotModel.Axes.Any(x => x.Key == axisKey) &&
                            axisKey != _eventsAxisKey)
                        {
                            _oxyPlotModel.Axes.Add(new OxyPlot.Axes.LinearAxis
                            {
                                Key = axisKey,
                                TextColor = OxyColors.Transparent,
                                TickStyle = TickStyle.Inside,
                                MajorGridlineColor = OxyColors.Transparent,
                                MajorGridlineStyle = LineStyle.None,
                                AxislineStyle = LineStyle.None,
                                IsAxisVisible = false
                            });
                        }

                        // An event without a tag, or whose tag axis was not added, falls back to
                        // the shared hidden events axis.
                        if (string.IsNullOrWhiteSpace(axisKey) || !_oxyPlotModel.Axes.Any(x => x.Key == axisKey))
                        {
                            axisKey = _eventsAxisKey;
                        }

                        //set series with attributes eg. xaxis attached to and yaxis attached to, whether line is in legend or not
                        scatterSeries.Title = anEvent.EventTitle ?? "Y";
                        scatterSeries.XAxisKey = xAxisId;
                        scatterSeries.YAxisKey = axisKey;
                        scatterSeries.RenderInLegend = isLegendVisible;

                        foreach (var eventData in EventsSource.Where(x => x.EventCode == Convert.ToInt16(seriesID)))
                        {
                            ScatterPoint scatterPoint =
                                new(DateTimeAxis.ToDouble(eventData.Time), eventData.Position, double.NaN, double.NaN);

                            scatterSeries.Points.Add(scatterPoint);
                        }

                        _oxyPlotModel.Series.Add(scatterSeries);
                    }
                }
            }
            else
            {
                // When no event is visible, every scatter series is removed; all ScatterSeries on
                // this model are treated as event markers.
                while (_oxyPlotModel.Series.Any(x => x.GetType() == typeof(ScatterSeries)))
                {
                    var item1 = _oxyPlotModel.Series.FirstOrDefault(x => x.GetType() == typeof(ScatterSeries));
                    _oxyPlotModel.Series.Remove(item1);
                }
            }

            InvalidatePlotSafe();
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.DrawEventsOnChart: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Adds the series of the visible channels to their existing axes in the background, and redraws all axes when an axis is missing.
    /// </summary>
    private void UpdateChartData()
    {
        // This runs on a background thread; every read or change of the model's axes and series is
        // done under PlotModel.SyncRoot so it does not race the renderer, and redraws are
        // marshalled back through InvalidatePlotSafe.
        Task.Run(() =>
        {
            try
            {
                if (ChartDataSource is not null)
                {
                    foreach (var channel in ChartDataSource.Where(x => x.Visible).ToList())
                    {
                        bool isChannelTypeNull;
                        //this will prevent IndexOufOfBoundException thrown for concurrent access
                        lock (_oxyPlotModel.SyncRoot)
                        {
                            // The key is worked out with the same rule as in DrawChannelAxes; it
                            // must match the one that method gave the axis, or the else branch
                            // rebuilds all axes.
                            isChannelTypeNull = channel.ChannelType == SensorType.CalculatedWet ||
                                                channel.ChannelType == SensorType.CalculatedDry ||
                                                channel.ChannelType == SensorType.State;
                            string key = channel.ChannelType == SensorType.Alarm
                                ? ChartDataSource.FirstOrDefault(x => x.Ordinal == channel.Ordinal)?.Title
                                : isChannelTypeNull ? channel.Tag : channel.ChannelType.ToString();
                            if (_oxyPlotModel.Axes.Any(x => x.Key == key))
                            {
                                LineSeries dataPointsSeries = new LineSeries
                                {
                                    SelectionMode = OxyPlot.SelectionMode.Single,
                                    Title = channel.Title,
                                    Color = channel.Color.ToOxyColor(),
                                    YAxisKey = key,
                                    XAxisKey = xAxisId,
                                    StrokeThickness = 1,
                                };
                                InvalidatePlotSafe();
                                if (channel.ChartDataPoint != null)
                                {
                                    channel.ChartDataPoint.ForEach(x =>
                                    {
                                        dataPointsSeries.Points.Add(
                                            new DataPoint(DateTimeAxis.ToDouble(x.Time), x.Value));
                                    });
                                }
                                _oxyPlotModel.Series.Add(dataPointsSeries);
                                InvalidatePlotSafe();
                            }
                            else
                            {
                                // When a channel has no axis, all axes, series and legends are
                                // dropped, the bottom time axis is added again and DrawChannelAxes
                                // rebuilds every channel, so the loop stops here. The lock is
                                // re-entrant on the same thread, so the nested lock inside
                                // DrawChannelAxes does not deadlock.
                                _oxyPlotModel.Axes?.Clear();
                                _oxyPlotModel.Series?.Clear();
                                _oxyPlotModel.Legends?.Clear();
                                AddPrimaryAxis();
                                DrawChannelAxes();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Debug($"SensorDataViewer.UpdateChartData: {ex.StackTrace}");
            }
        });
    }

    private readonly object _lock = new();

    /// <summary>
    /// Invalidate plot safetly, becausae oxychart invalidateplot will try to replot all element in chart which will cause duplication in device - redraw duplicate elements
    /// </summary>
    private void InvalidatePlotSafe()
    {
        try
        {
            // The lock makes the check and the set of _isPlotInvalidated one step, because
            // UpdateChartData calls this from a Task.Run thread while other callers are on the UI
            // thread.
            lock (_lock)
            {
                // This if condition will prevent call to InvalidatePlot if one call is already being made
                if (!_isPlotInvalidated)
                {
                    // Set bool as true when call will be made
                    _isPlotInvalidated = true;
                    // Only one redraw is queued at a time; a call that arrives while one is
                    // pending returns without queuing, and the flag is cleared on the main thread
                    // only after InvalidatePlot(true) has run, so requests made in between are
                    // folded into that single redraw.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        _oxyPlotModel.InvalidatePlot(true);
                        // Set as false once call has been made
                        _isPlotInvalidated = false;
                    });
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Debug($"SensorDataViewer.InvalidatePlotSafe: {ex.StackTrace}");
        }
    }

    /// <summary>
    /// Whether an invalidate call is already pending on the main thread.
    /// </summary>
    private bool _isPlotInvalidated = false;

    /// <summary>
    /// Current orientation of device
    /// </summary>
    private DisplayOrientation currentOrientation = DeviceDisplay.MainDisplayInfo.Orientation;

    #endregion
}
