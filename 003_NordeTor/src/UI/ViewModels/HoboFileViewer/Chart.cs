/*
 * View model for one chart: series in ChartDataSource, legend entries in ChannelDataSource and
 * event markers in Events, all raising change notifications through SetProperty. It is filled
 * either all at once by ChartDataBuilder or step by step through AddChannel and AddData. Legend
 * entries link to series by Tag and to markers by EventCode. Selecting an entry pushes its Visible
 * flag to the matching series or markers.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Extensions;
using NordeTor.UI.Constants;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common;
using LorraVex.Common.Sensors;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;

namespace NordeTor.UI.ViewModels.HoboFileViewer;

public class Chart : ObservableObject
{
    /// <summary>
    /// Default chart name applied by the constructor.
    /// </summary>
    private const string dataName = "HOBO Data";

    private string sourceTimeZone;

    public HOBOParsedFile ParsedFile { get; set; }

    public string SourceTimeZone
    {
        get => sourceTimeZone;
        set => SetProperty(ref sourceTimeZone, value);
    }

    private bool _isPrimaryAxisVisible;

    private bool _eventsVisible;
    private ObservableCollection<EventAndChannelInformation> _channelDataSource;
    private EventAndChannelInformation _selectedChannel;
    private ObservableCollection<ChartData> _chartDataSource;
    private string _chartname;
    private string _axisTimeZoneTitle = AppResources.LabelTime;
    private ObservableCollection<Event> _events;
    /// <summary>
    /// Capacity given to each CircularObservableCollection that AddChannel creates; it is fixed at
    /// construction.
    /// </summary>
    private readonly int range;

    public bool IsPrimaryAxisVisible
    {
        get => _isPrimaryAxisVisible;
        set => SetProperty(ref _isPrimaryAxisVisible, value);
    }

    public bool EventsVisible
    {
        get => _eventsVisible;
        set => SetProperty(ref _eventsVisible, value);
    }

    public ObservableCollection<EventAndChannelInformation> ChannelDataSource
    {
        get => _channelDataSource;
        set => SetProperty(ref _channelDataSource, value);
    }

    public EventAndChannelInformation SelectedChannel
    {
        get => _selectedChannel;
        // Setting a non-null entry always syncs visibility, even when the same entry is selected
        // again.
        set
        {
            SetProperty(ref _selectedChannel, value);
            if (_selectedChannel != null) ChannelStateChangedHandled(_selectedChannel);
        }
    }

    public ObservableCollection<ChartData> ChartDataSource
    {
        get => _chartDataSource;
        set => SetProperty(ref _chartDataSource, value);
    }

    public string ChartName
    {
        get => _chartname;
        set => SetProperty(ref _chartname, value);
    }

    public string AxisTimeZoneTitle
    {
        get => _axisTimeZoneTitle;
        set => SetProperty(ref _axisTimeZoneTitle, value);
    }

    private string _messageBelowLegend;

    public string MessageBelowLegend
    {
        get => _messageBelowLegend;
        set => SetProperty(ref _messageBelowLegend, value);
    }

    public ObservableCollection<Event> Events
    {
        get => _events;
        set => SetProperty(ref _events, value);
    }

    public ICommand ChannelTapped { get; set; }
    public ICommand ChannelStateChanged { get; set; }

    public Chart(int graphRange = -1)
    {
        ChartName = dataName;
        range = graphRange;
        ChartDataSource = new ObservableCollection<ChartData>();
        ChannelDataSource = new ObservableCollection<EventAndChannelInformation>();
        Events = new ObservableCollection<Event>();
    }

    /// <summary>
    /// Entries with an EventCode above -1 stand for events, and every marker with that code takes
    /// the entry's Visible value. Other entries are matched to the first series with the same Tag,
    /// which changes only when the flag differs. Unknown tags are ignored.
    /// </summary>
    public void ChannelStateChangedHandled(EventAndChannelInformation selectedItem)
    {
        if (selectedItem.EventCode > -1)
        {
            foreach (var chartItem in Events.Where(x => x.EventCode == selectedItem.EventCode))
                chartItem.IsVisible = selectedItem.Visible;
        }
        else
        {
            var chartDataItem = ChartDataSource.FirstOrDefault(s => s.Tag == selectedItem.Tag);
            if (chartDataItem == null || chartDataItem.Visible.Equals(selectedItem.Visible))
                return;

            chartDataItem.Visible = selectedItem.Visible;
        }
    }

    /// <summary>
    /// True once any series holds at least one point. Series with a null point collection count as
    /// empty.
    /// </summary>
    public bool HasData()
    {
        if (ChartDataSource.Any(s =>
                s.ChartDataPoint != null &&
                s.ChartDataPoint.Any()))
            return true;

        return false;
    }

    /// <summary>
    /// Clears series and legend entries but leaves Events in place.
    /// </summary>
    public void ClearData()
    {
        ChartDataSource.Clear();
        ChannelDataSource.Clear();
    }

    /// <summary>
    /// Queues the append on the main thread, so the point is not yet in the series when the call
    /// returns. Points for tags with no series are dropped, and any exception inside the append is
    /// swallowed.
    /// </summary>
    public void AddData(string Tag, double data, DateTime time)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            try
            {
                if (ChartDataSource.Any(s => s.Tag == Tag))
                    ChartDataSource.First(s => s.Tag == Tag).AddSensorData(time, data);
            }
            catch (Exception)
            {
            }
        });
    }

    public void AddChannel(int Tag, int groupId, string title, string channelName,
        UX90ChannelType ux90ChannelType, bool isYAxisVisible = false)
    {
        // The duplicate check compares each stored Tag against the new tag, since new series store the
        // tag in Tag and groupId in GroupId.
        if (!ChartDataSource.Any(s => s.Tag == Tag.ToString()))
        {
            // Alternates the axis side by position. The first added series stays on the default
            // side, the second goes opposite, and so on.
            var oppositePosition = ChartDataSource.Count % 2 != 0;
            try
            {
                // Units reuses the title text, and the color is chosen by the tag number. The
                // legend entry takes channelName instead of the title.
                var chartData = new ChartData
                {
                    Tag = Tag.ToString(),
                    GroupId = groupId,
                    ChartDataPoint = new CircularObservableCollection<IReading>(range),
                    Visible = isYAxisVisible,
                    Title = title,
                    Color = AppConstants.GetColor(Tag),
                    IsYAxisVisible = isYAxisVisible,
                    Units = title,
                    OppositePosition = oppositePosition,
                    UX90ChannelType = ux90ChannelType
                };

                ChartDataSource.Add(chartData);

                ChannelDataSource.Add(new EventAndChannelInformation
                {
                    Visible = chartData.Visible,
                    Color = chartData.Color,
                    Title = channelName,
                    Tag = chartData.Tag
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
