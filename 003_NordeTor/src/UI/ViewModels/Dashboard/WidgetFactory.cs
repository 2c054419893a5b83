/*
 * Builds widget view models and their chart series for a dashboard. GetWidgetsByDashboardAsync
 * loads stored widgets through WidgetRepository and re-applies each series' colour, point buffer,
 * units and title. CreateNewWidgetViewModel uses the same stored list to pick the next widget id.
 * GetChartDataByDashboardChannel turns a selected channel into a fully set-up series, with a Tag
 * from GenerateChartDataTagForWidget. Every unit choice reads Preferences.Units: 0 selects the US
 * unit and any other value the SI unit.
 */
using NordeTor.BL.Extensions;
using NordeTor.UI.Constants;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class WidgetFactory
    {
        /// <summary>
        /// Capacity given to every new CircularObservableCollection of readings created here, so
        /// loaded and newly selected series get the same kind of buffer.
        /// </summary>
        private const int _pointsRange = -1;
        /// <summary>
        /// Returns an empty list when the repository yields null. Otherwise it returns the same
        /// view-model objects, after changing them in place.
        /// </summary>
        public static async Task<IList<WidgetViewModel>> GetWidgetsByDashboardAsync(int dashboardId)
        {
            var widgetRepository = new WidgetRepository();
            var widgetsByDashboard = await widgetRepository.GetWidgetsAsync(dashboardId);

            if (widgetsByDashboard == null)
            {
                return new List<WidgetViewModel>();
            }

            foreach (var widget in widgetsByDashboard)
            {
                // Colour numbering restarts at 1 for each widget, so a widget with three series
                // gets colours 1, 2 and 3. Null entries are skipped and do not use up an index.
                var colorIndex = 1;

                foreach (var chartData in widget.ChartDataSource)
                {
                    if (chartData != null)
                    {
                        chartData.Color = AppConstants.GetColor(colorIndex);
                        // Replaces any stored points with an empty buffer, so a reloaded chart
                        // starts without history.
                        chartData.ChartDataPoint = new CircularObservableCollection<LorraVex.HOBO.IReading>(_pointsRange);
                        chartData.Units = Preferences.Units == 0 ? chartData.UsUnit : chartData.SiUnit;
                        // The title is the sensor label looked up by the channel type's integer
                        // value, then a space, then the unit chosen by the same rule as Units
                        // above.
                        chartData.Title = $"{LorraVex.Sensors.SensorLabels.STRING[(int)chartData.ChannelType] +" "+ (Preferences.Units == 0 ? chartData.UsUnit : chartData.SiUnit)}";

                        colorIndex++;
                    }

                }
            }

            return widgetsByDashboard;
        }

        /// <summary>
        /// The new id is one above the largest stored WidgetID, or 1 when there are none: stored
        /// ids 2 and 5 give 6. The widget starts in Edit mode and is not saved here.
        /// </summary>
        public static async Task<WidgetViewModel> CreateNewWidgetViewModel(int dashboardId)
        {
            var widgetRepository = new WidgetRepository();
            var widgets = await widgetRepository.GetWidgetsAsync(dashboardId);

            var widgetViewModel = new WidgetViewModel(
                widgets == null || widgets.Count == 0 ? 1 : widgets.Select(d => d.WidgetID).Max() + 1,
                dashboardId,
                Enums.WidgetType.Edit);

            return widgetViewModel;
        }

        /// <summary>
        /// OppositePosition is true for an even channelIndex, so indexes 1, 2 and 3 place axes
        /// normal, opposite, normal. DeviceDisplayName falls back to the serial number when the
        /// device name is null or empty.
        /// </summary>
        public static ChartData GetChartDataByDashboardChannel(WidgetChannel channel, int channelIndex)
        {
            var chartData = new ChartData
            {
                Tag = GenerateChartDataTagForWidget(channel.SerialNumber, channel.ChannelNumber),
                GroupId = (int)channel.SensorType,
                IsYAxisVisible = true,
                OppositePosition = channelIndex % 2 == 0,
                Visible = true,
                Units = Preferences.Units == 0 ? channel.UsUnit : channel.SiUnit,
                SiUnit = channel.SiUnit,
                UsUnit = channel.UsUnit,
                Color = AppConstants.GetColor(channelIndex),
                ChartDataPoint = new CircularObservableCollection<LorraVex.HOBO.IReading>(_pointsRange),
                Title = $"{LorraVex.Sensors.SensorLabels.STRING[(int)channel.SensorType] + " " + (Preferences.Units == 0 ? channel.UsUnit : channel.SiUnit)}",
                LegendDisplayText = channel.DisplayName,
                ChannelType = channel.SensorType,
                DeviceSN = channel.SerialNumber,
                DeviceName = channel.DeviceName,
                SeriesStrokeThickness = 3,
                ChannelNumber = channel.ChannelNumber,
                DeviceDisplayName = string.IsNullOrEmpty(channel.DeviceName)? channel.SerialNumber : channel.DeviceName
            };


            return chartData;
        }

        /// <summary>
        /// Copies only each series' legend text into a new WidgetChannel; its other fields keep
        /// their defaults.
        /// </summary>
        public static IList<WidgetChannel> GetWidgetChannelsByChartData(IList<ChartData> chartDataSource)
        {
            var newDashboardChannels = new List<WidgetChannel>();

            foreach (var channel in chartDataSource)
            {
                var newDashboardChannel = new WidgetChannel
                {
                    DisplayName = channel.LegendDisplayText
                };

                newDashboardChannels.Add(newDashboardChannel);
            }

            return newDashboardChannels;
        }

        /// <summary>
        /// Key used to match series by Tag: serial "ABC" and channel 2 give "ABC_2".
        /// </summary>
        public static string GenerateChartDataTagForWidget(string deviceSn, int channelNumber)
        {
            return $"{deviceSn}_{channelNumber}";
        }
    }
}
