/*
 * Turns a parsed HOBO file into a Chart view model. Each channel becomes either a plotted series
 * (ChartData) or a set of event markers, and each series or event channel also gets a legend
 * entry. BuildChartData walks parsedFile.Channels in order. Event channels go to marker building.
 * All others go through the local GetChartDataByChannelData and then AddPointsToChartData, which
 * copies the readings and, for US units, converts them. The device type and skip-conversion flag
 * are stored in fields at the start of each build, and the helper methods read them. Progress goes
 * through HOBOParser's shared percentage, and any failure yields null.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.Graphics;
using NordeTor.BL.Extensions;
using NordeTor.BL.Helpers;
using NordeTor.UI.Converters;
using NordeTor.UI.Utilities;
using NordeTor.UI.Constants;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex.Abstractions.Sensors;
using LorraVex.Common;
using LorraVex.Common.Enums;
using LorraVex.Common.Sensors;
using LorraVex.Devices.Properties;
using LorraVex.HOBO;
using LorraVex.Sensors;
using LorraVex.Utilities;
using OxyPlot.Series;

namespace NordeTor.UI.Helpers;

public class ChartDataBuilder
{
    /// <summary>
    /// Set at the start of each BuildChartData call from the file's own device properties, falling
    /// back to the caller's argument. It decides between Block (data ordinal) and ordinal-based
    /// lookups in every helper.
    /// </summary>
    private DeviceType _deviceType;
    /// <summary>
    /// Share of the progress percentage spread across channels during the loop. For example, 7
    /// channels give 10 points each, and the build then sets the total to 100.
    /// </summary>
    private const int MAX_PERCENTAGE = 70;
    /// <summary>
    /// Copied from the BuildChartData argument. When true, AddPointsToChartData keeps the original
    /// values even when US units are selected.
    /// </summary>
    private bool _skipUnitConversion;

    public Chart BuildChartData(string chartName, IHOBOParsedFile parsedFile,
        bool showAllChannels = true, int channelOrdinal = 1, DeviceType deviceType = DeviceType.MX,
        bool skipUnitConversion = false)
    {
        try
        {
            _skipUnitConversion = skipUnitConversion;
            _deviceType = parsedFile.Device.Properties.DeviceType?.Value ?? deviceType;
            var hoboDataViewModel = new Chart
                {
                    ParsedFile = parsedFile as HOBOParsedFile,
                    ChartName = chartName,
                    ChartDataSource = new ObservableCollection<ChartData>(),
                    ChannelDataSource = new ObservableCollection<EventAndChannelInformation>(),
                    Events = new ObservableCollection<Event>()
                };

            var ordinals = new List<int>();
            var eventsAndChannels = new List<EventAndChannelInformation>();
            // Float division. With no channels the loop never runs, so this value is never added.
            var progress = (float)MAX_PERCENTAGE / parsedFile.Channels.Count;

            // Counts channels that qualified for a visible Y axis. Only the first two keep it.
            var addChannelsToDisplay = 0;

            // Builds the series description for one non-event channel, without its points. Returns
            // null when the channel is filtered out, or when a series already exists at or beyond
            // its data ordinal position.
            ChartData GetChartDataByChannelData(IParsedChannel parsedChannel, bool v, int by, short modelNumber)
            {
                int ch = parsedChannel.DataOrdinal;

                //In case this is not set to display this channel ignore the iteration
                if (!v && by != ch)
                    return null;

                // Block devices key channels by data ordinal and others by logger ordinal. The
                // same choice drives the sensor-reading lookup, the group id and the ordinals
                // list.
                int sp = _deviceType == DeviceType.Block ? ch : parsedChannel.Ordinal;
                IChannel c = parsedChannel.AssociatedChannel ??
                             parsedFile.Device.Properties.ChannelBy((byte)sp, string.Empty).Value;

                ISensorReading r = parsedFile.Device.Properties.SensorReadings.Value.FirstOrDefault(us =>
                    us.Ordinal == sp);
                // Proceeds only while the number of series built is at most the data ordinal. For
                // example, ch 2 with 2 series built passes, while ch 1 with 2 series built returns
                // null.
                if (hoboDataViewModel.ChartDataSource.Count() <= ch)
                {
                    string fd = $"{parsedChannel.ReadingType} ";
                    string ld = GetLegendTitle(parsedChannel, modelNumber);

                    int advBitSize = c.ChannelSpec.AdvBitSize;

                    bool isYAxisVisible = false;

                    // A sensor reading that is not visible by default hides the axis. Otherwise
                    // the axis shows only for the first channel seen with this ordinal and a
                    // nonzero AdvBitSize, because the main loop adds each processed ordinal to the
                    // list.
                    if (r is { DefaultVisible: false })
                    {
                        isYAxisVisible = false;
                    }
                    else
                    {
                        isYAxisVisible = !ordinals.Contains(parsedChannel.Ordinal) && advBitSize != 0;
                    }
                    // Non-normal categories and derived channels are both flagged as statistical
                    // data.
                    var isStaticData = !parsedChannel.DataCatagory.Equals(ChannelDataCategory.Normal) ||
                                       parsedChannel.IsDerived;

                    var groupId = _deviceType == DeviceType.Block ? parsedChannel.DataOrdinal : parsedChannel.Ordinal;
                    // Derived, non-configurable channels take a group id computed from the device
                    // instead of their own ordinal.
                    if (c.IsDerived && !c.IsConfigurable)
                        groupId = UtilityMethods
                            .GetGroupIdForDerivedAndNonConfigurableChannel(parsedFile.Device, c)
                            .Item1;
                    SensorType tc = parsedChannel.SensorType;
                    string channelName;
                    // Block devices use the legend text as the title and set the sensor type to
                    // Unknown. That type is also what the main loop uses to share group ids.
                    if (_deviceType == DeviceType.Block)
                    {
                        tc = SensorType.Unknown;
                        channelName = ld;
                    }
                    else if (modelNumber == 21)
                    {
                        // Model 21 titles use the channel's own name. Other models look up a label
                        // by the sensor type's enum value.
                        channelName =
                            $"{parsedChannel.ChannelName} {fd} {(Preferences.Units == Units.US ? c.Unit?.USUnit : c.Unit?.SIUnit)}";
                    }
                    else
                    {
                        channelName =
                            $"{SensorLabels.STRING[(int)tc]} {fd} {(Preferences.Units == Units.US ? c.Unit?.USUnit : c.Unit?.SIUnit)}";
                    }

                    // Caps visible axes at two. The third qualifying channel raises the counter to
                    // 3 and is hidden, and so is its series, since Visible takes the same value.
                    if (isYAxisVisible)
                    {
                        addChannelsToDisplay++;
                        isYAxisVisible = addChannelsToDisplay <= 2;
                    }

                    var ux90ChannelType = UX90ChannelType.Unknown;

                    if (parsedChannel.AssociatedChannel is UX90Channel uxChannel)
                        ux90ChannelType = uxChannel.UX90ChannelType;

                    // Points start empty and are added later by AddPointsToChartData. Tag holds
                    // the data ordinal as text; AddPointsToChartData parses it back, and Chart
                    // matches legend entries against it.
                    return new ChartData
                    {
                        ChartDataPoint = new CircularObservableCollection<IReading>(-1),
                        Title = channelName,
                        LegendDisplayText = ld,
                        Color = AppConstants.GetColor(ch),
                        IsYAxisVisible = isYAxisVisible,
                        IsStatisticalData = isStaticData,
                        Tag = ch.ToString(),
                        GroupId = groupId,
                        ChannelType = tc,
                        Visible = isYAxisVisible,
                        Ordinal = parsedChannel.Ordinal,
                        UX90ChannelType = ux90ChannelType,
                        AxisType = UtilityMethods.IsEqualsToAny(parsedChannel.DerivedPlotChannelType,
                            DerivedPlotChannelType.Secondary, DerivedPlotChannelType.Tertiary)
                            ? ChartType.Secondary
                            : ChartType.Primary
                    };
                }
                return null;
            }

            var isUX90 = UtilityMethods.IsUX90Logger(parsedFile.Device.Properties.ModelNumber.Value);

            foreach (var channel in parsedFile.Channels)
            {
                if (channel.SensorType.Equals(SensorType.Event))
                {
                    var channelOrdinal1 = -1;
                    IParsedChannel eventChannel = null;
                    var eventIconType = ((ParsedChannel)channel).EventIconType;
                    var eventIcon = OxyplotEventUtility.GetScatterSeriesFromIconType(eventIconType);
                    // Packs event and sub-event codes into one id. For example, EventCode 2 with
                    // SubEventCode 3 gives 515 for UX90 (512|3) and 608 otherwise (512|96).
                    var eventCode = isUX90 ? (short)(channel.EventCode << 8 | channel.SubEventCode) : (short)(channel.EventCode << 8 | channel.SubEventCode << 5);
                    var eventTag = "";

                    // Sub-event codes tied to a logger channel tint the marker with that channel's
                    // series color. They also shift the code, so each linked channel gets its own
                    // legend toggle.
                    if (IfIconColorShouldBeChanged(channel, out channelOrdinal1))
                    {
                        // Throws if no logger channel exists for that ordinal; the outer catch
                        // then turns the whole build into null. With no built series the tag stays empty.
                        eventChannel =
                            parsedFile.Channels.First(x =>
                                x.Ordinal == channelOrdinal1 && x.DataCatagory == ChannelDataCategory.Normal);
                        // Only series built earlier in the loop can supply the tag, so a linked
                        // channel listed after the event channel leaves the tag empty.
                        eventTag = hoboDataViewModel.ChartDataSource
                            .FirstOrDefault(x => x.Ordinal == channelOrdinal1)?.ChannelType.ToString() ?? "";

                        // For example, code 515 linked to ordinal 1 becomes 616.
                        eventCode += (short)(100 + channelOrdinal1);

                        // Uses the same GetColor-by-data-ordinal rule as the series, so the marker
                        // and the line share a color.
                        var associatedColor = AppConstants.GetColor(eventChannel.DataOrdinal);

                        eventIcon.MarkerStroke = ColorConverter.ToOxyColor(associatedColor);
                    }

                    // Position 999 makes each marker sit at the event reading's own value, and the
                    // reading type becomes the tag.
                    if (channel.EventIconPosition == 999)
                    {
                        eventTag = channel.ReadingType;
                    }

                    // Event legend entries start hidden and carry the event code.
                    // Chart.ChannelStateChangedHandled uses that code to toggle every marker that
                    // shares it.
                    eventsAndChannels.Add(new EventAndChannelInformation
                    {
                        Visible = false,
                        Tag = channel.ReadingType,
                        Title = channel.ReadingType,
                        Color = Color.FromArgb(eventIcon.MarkerStroke.ToString()),
                        EventCode = eventCode
                    });

                    foreach (var i in channel.Readings)
                    {
                        var eventReading = ((IEventReading)i);
                        // Places the marker on the linked channel's value at the same timestamp.
                        // It falls back to the fixed icon position when there is no linked channel
                        // or no reading at that time.
                        var position = eventChannel?.Readings
                            .FirstOrDefault(x => x.Time == eventReading.Time)?.Value ??
                                       channel.EventIconPosition;

                        if (channel.EventIconPosition == 999)
                            position = eventReading.Value;

                        hoboDataViewModel.Events.Add(new Event() {
                            Position = position,
                            Time = eventReading.Time,
                            EventIconType = eventIconType,
                            IsVisible = false,
                            EventCode = eventCode,
                            EventColor = eventIcon.MarkerStroke.ToString(),
                            EventTag = string.IsNullOrWhiteSpace(eventTag) ? "" : eventTag,
                            EventTitle = channel.ReadingType
                        });
                    }

                    HOBOParser.CurrentPercentage += progress;
                    HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.BUILDINGCHARTDATAFOREVENTS,
                        HOBOParser.CurrentPercentage);
                }
                else
                {
                    // Filtering by showAllChannels and channelOrdinal happens inside the local
                    // function, which returns null for skipped channels.
                    var chartData = GetChartDataByChannelData(channel, showAllChannels, channelOrdinal, parsedFile.Device.Properties.ModelNumber.Value);
                    if (chartData != null)
                    {
                        // Title overrides run in order, so a later match replaces an earlier one.
                        if (UtilityMethods.IsMBusLogger(parsedFile.Device))
                            chartData.Title = UtilityMethods.GetChannelAsName(parsedFile.Device, channel, Preferences.Units == Units.US);
                        if (channel.SensorType.Equals(SensorType.Bacnet))
                        {
                            // Bacnet channels with SID 175 get the device-derived name, while
                            // other Bacnet channels use their raw name.
                            if (channel.SID == 175)
                            {
                                chartData.Title = UtilityMethods.GetChannelAsName(parsedFile.Device, channel, Preferences.Units == Units.US, false);
                            }
                            else
                                chartData.Title = channel.ChannelName;

                            chartData.Tag = channel.DataOrdinal.ToString();
                        }
                        // These energy and cost sensors also take the custom unit of their
                        // associated channel.
                        if(UtilityMethods.IsEqualsToAny(channel.SensorName,"DA_COST","DA_AverageEnergy","DA_Energy" ,"DA_PulseScaling"))
                        {
                            chartData.Title = UtilityMethods.GetChannelAsName(parsedFile.Device, channel, Preferences.Units == Units.US, false);
                            chartData.Units = channel.AssociatedChannel.CustomUnit;
                        }
                       var r = channel.Readings;
                        // Points are added before the series joins ChartDataSource, so the count
                        // checks below see only earlier series.
                        AddPointsToChartData(chartData, r, parsedFile);
                        if (hoboDataViewModel.ChartDataSource.Count > 0)
                        {
                            // Alternates the axis side by series index. The second series (Count
                            // 1) goes opposite, the third (Count 2) does not, and the first keeps
                            // the default.
                            chartData.OppositePosition = hoboDataViewModel.ChartDataSource.Count % 2 != 0;
                            // Series of the same sensor type reuse the first such series' group
                            // id, so they share an axis group.
                            var chartDataIsPresent = hoboDataViewModel.ChartDataSource.FirstOrDefault(x => x.ChannelType == chartData.ChannelType);
                            if (chartDataIsPresent != null)
                                chartData.GroupId = chartDataIsPresent.GroupId;
                        }
                        hoboDataViewModel.ChartDataSource.Add(chartData);
                        eventsAndChannels.Add(new EventAndChannelInformation
                        {
                            Visible = chartData.Visible,
                            Color = chartData.Color,
                            Title = chartData.Title,
                            Tag = chartData.Tag
                        });
                    }
                    // Recorded even for channels the filter skipped, so later channels with the
                    // same ordinal never get a visible Y axis.
                    ordinals.Add(_deviceType == DeviceType.Block ? channel.DataOrdinal : channel.Ordinal);
                    HOBOParser.CurrentPercentage += progress;
                    HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.BUILDINGCHARTDATAFORCHANNEL, HOBOParser.CurrentPercentage);
                }
            }
            // Forced to 100 whatever the accumulated sum reached.
            HOBOParser.CurrentPercentage = 100;
            HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.FINALISING, HOBOParser.CurrentPercentage);
            GenerateChannelDataSource(hoboDataViewModel, eventsAndChannels);
            HOBOParser.PublishReadFileStatusMessage(ReadoutFileStatus.COMPLETED, HOBOParser.CurrentPercentage);
            return hoboDataViewModel;

        }
        catch (Exception e)
        {
            // Any failure, including a linked channel that cannot be found, ends the whole build
            // with null after logging.
            ApplicationLogger._LogError(this, "Caught Exception in BuildChartData, ChartDataBuilder " + e.ToString());
            return null;
        }
    }

    /// <summary>
    /// Maps sub-event codes in pairs to the logger channel whose color the marker takes: 24/25 to
    /// 1, 26/27 to 2, 28/29 to 3, 30/31 to 4. Codes 79/80 point at the event channel's own ordinal,
    /// or its data ordinal on Block devices. Other codes return false with -1.
    /// </summary>
    bool IfIconColorShouldBeChanged(IParsedChannel eventChannel, out int ordinal)
    {
        try
        {
            switch (eventChannel.SubEventCode)
            {
                case 24:
                case 25:
                    ordinal = 1;
                    return true;
                case 26:
                case 27:
                    ordinal = 2;
                    return true;
                case 28:
                case 29:
                    ordinal = 3;
                    return true;
                case 30:
                case 31:
                    ordinal = 4;
                    return true;
                case 79:
                case 80:
                    ordinal = _deviceType == DeviceType.Block ? eventChannel.DataOrdinal : eventChannel.Ordinal;
                    return true;
                default:
                    ordinal = -1;
                    return false;
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this,
                "Caught Exception in IfIconColorShouldBeChanged, ChartDataBuilder " + e.ToString());
            ordinal = -1;
            return false;
        }
    }

    /// <summary>
    /// Builds the legend text from name, reading type and unit, with a space after each of the
    /// first two. DA_Energy and DA_AverageEnergy always use the SI unit regardless of preference,
    /// and DA_COST uses its custom unit; both have no separating space. A null AssociatedChannel
    /// throws, and the catch returns an empty string.
    /// </summary>
    private string GetLegendTitle(IParsedChannel channel, short modelNumber)
    {
        try
        {
            var channelName = $"{channel.ChannelName} ";
            string fd = $"{channel.ReadingType} ";

            if (channel.SensorName == "DA_Energy" || channel.SensorName == "DA_AverageEnergy")
            {
                return channel.ChannelName + channel.AssociatedChannel.Unit.SIUnit;
            }

            if (channel.SensorName == "DA_COST")
            {
                return channel.ChannelName + channel.AssociatedChannel.CustomUnit;
            }
            switch (_deviceType)
            {
                case DeviceType.Block:
                    return channelName + fd + ((ParsedChannel)channel).GetChannelUnits();
                default:
                    return channelName + fd +
                           (Preferences.Units == Units.US
                               ? channel.AssociatedChannel.Unit?.USUnit
                               : channel.AssociatedChannel.Unit?.SIUnit);
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this,
                "Caught Exception in GetLegendTitle, ChartDataBuilder " + e.ToString());
            return string.Empty;
        }
    }

    /// <summary>
    /// Copies readings into the series. For non-Block devices with US units, the channel is found
    /// again by parsing the series Tag as a data ordinal. Each non-event value is then converted
    /// with the unit of the device channel at that ordinal, unless conversion is skipped. The
    /// conversion writes into the Reading objects themselves, so the parsed channel holds US values
    /// afterwards. An exception stops the copying, is logged, and leaves only the points added so
    /// far.
    /// </summary>
    private void AddPointsToChartData(ChartData chartData, ObservableCollection<IReading> points,
        IHOBOParsedFile parsedFile)
    {
        try
        {
            if (_deviceType != DeviceType.Block)
            {
                if (Preferences.Units == Units.US)
                {
                    var dataChannelOrdinal = int.Parse(chartData.Tag);

                    var channel = parsedFile.Channels.First(c => c.DataOrdinal.Equals(dataChannelOrdinal));
                    var associatedChannel =
                        parsedFile.Device.Properties.ChannelBy((byte)channel.Ordinal, string.Empty).Value;
                    foreach (var p in points)
                    {
                        if (!channel.DataCatagory.Equals(ChannelDataCategory.Event) && !_skipUnitConversion)
                            ((Reading)p).Value = associatedChannel.Unit.ToUS(p.Value);

                        chartData.ChartDataPoint.Add(p);
                    }

                    return;
                }
            }

            foreach (var p in points)
            {
                chartData.ChartDataPoint.Add(p);
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this,
                "Caught Exception in AddPointsToChartData, ChartDataBuilder " + e.ToString());
        }
    }

    /// <summary>
    /// Replaces the legend entries with the collected list in build order and hides events. On
    /// error it logs and keeps whatever was already added.
    /// </summary>
    private void GenerateChannelDataSource(Chart hoboDataViewModel,
        List<EventAndChannelInformation> eventAndChannels)
    {
        try
        {
            hoboDataViewModel.EventsVisible = false;
            hoboDataViewModel.ChannelDataSource.Clear();
            foreach (var eventAndChannel in eventAndChannels)
            {
                hoboDataViewModel.ChannelDataSource.Add(eventAndChannel);
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this,
                "Caught Exception in GenerateChannelDataSource, ChartDataBuilder " + e.ToString());
            return;
        }
    }
}
