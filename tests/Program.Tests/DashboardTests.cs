using System.Collections.ObjectModel;
using LightInject;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Enums;
using NordeTor.UI.Popups;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Dashboard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Dashboards: widgets made one after the other are stored under their own IDs, and both are
    /// read back as a restart reads them, also after one of them is edited; a channel renamed in a
    /// widget's edit popup leaves the other channels' legends as they were; a refused name put over a
    /// long one is put back once.
    /// </summary>
    public class DashboardTests
    {
        [Fact]
        public async Task TwoWidgetsAreStoredUnderTheirOwnIdsAndSurviveAnEdit()
        {
            await AppStart.MainPageAsync();
            await AppStart.ShowTabAsync(2);
            var dashboard = Bootstrapper.Container.GetInstance<DashboardViewModel>();
            int before = (await WidgetFactory.GetWidgetsByDashboardAsync(dashboard.DashboardId)).Count;
            try
            {
                // The add widget button, twice.
                for (int i = 1; i <= 2; i++)
                {
                    await DevicesPageTests.Tap(dashboard.CreateWidgetCommand);
                    await AppStart.WaitUntil(() => !dashboard.IsCreatingWidget && dashboard.Widgets?.Count == before + i, 20, "Widget " + i + " made");
                }

                var stored = await WidgetFactory.GetWidgetsByDashboardAsync(dashboard.DashboardId);
                Assert.Equal(before + 2, stored.Count);
                Assert.Equal(stored.Count, stored.Select(w => w.WidgetID).Distinct().Count());

                // Both edited at once (their names, as the edit page's Save hands them over): each
                // save reads what the other wrote.
                var edited = dashboard.Widgets[^1];
                var other = dashboard.Widgets[^2];
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    edited.OnChannelsEdited(new ObservableCollection<ChartData>(), "Edited widget");
                    other.OnChannelsEdited(new ObservableCollection<ChartData>(), "Other widget");
                });
                IList<WidgetViewModel> afterEdit = null;
                await AppStart.WaitUntil(() => (afterEdit = WidgetFactory.GetWidgetsByDashboardAsync(dashboard.DashboardId).Result)
                    .Any(w => w.WidgetID == edited.WidgetID && w.WidgetName == "Edited widget"), 20, "Edit stored");
                await Task.Delay(500);
                afterEdit = await WidgetFactory.GetWidgetsByDashboardAsync(dashboard.DashboardId);
                Assert.Contains(afterEdit, w => w.WidgetID == edited.WidgetID && w.WidgetName == "Edited widget");
                Assert.Contains(afterEdit, w => w.WidgetID == other.WidgetID && w.WidgetName == "Other widget");
                Assert.Equal(before + 2, afterEdit.Count);
            }
            finally
            {
                // Back to the Devices tab, where the app starts.
                await AppStart.ShowTabAsync(0);
            }
        }

        /// <summary>
        /// A graph widget on the temperature channels of two loggers; edit, Next, a name typed for
        /// the first channel, Done: the other channel keeps its legend, on the widget and as stored
        /// (what a restart reads). Each channel's row loads its name into a field that takes at most
        /// 40 characters as typed; a longer stored name was taken for typing and emptied. A second
        /// widget's rows then open with its own names: the long default names they are handed were
        /// taken for typing and refused, and the first widget's new name was stored in their place.
        /// </summary>
        [Fact]
        public async Task EditingOneChannelsNameKeepsTheOtherLegends()
        {
            var main = await AppStart.MainPageAsync();
            await AppStart.ShowTabAsync(2);
            var dashboard = Bootstrapper.Container.GetInstance<DashboardViewModel>();
            try
            {
                var (widget, popup, edit, names, legends) = await ChannelNamesAsync(dashboard);
                Assert.Equal(legends.Values, names.Select(n => n.Text));

                // The first channel's name: made longer than 40 it is refused (also when the name
                // it was is over 40), a new name taken, a name over 40 pasted refused whole; Done.
                var renamed = ((ChartData)names[0].BindingContext).Tag;
                await ConfigurationPageTests.Ui(() => names[0].Text += new string('x', Math.Max(1, 41 - names[0].Text.Length)));
                Assert.Equal(legends[renamed], names[0].Text);
                legends[renamed] = "Greenhouse";
                await ConfigurationPageTests.Ui(() => names[0].Text = "Greenhouse");
                await ConfigurationPageTests.Ui(() => names[0].Text = new string('x', 41));
                Assert.Equal("Greenhouse", names[0].Text);
                await DoneAsync();

                // A second widget on two loggers' temperature channels: the rows, which the edit
                // popup's list hands on from the first widget's channels to its own, open with its
                // names, not the name just typed; Done keeps them.
                (widget, popup, edit, names, legends) = await ChannelNamesAsync(dashboard);
                Assert.Equal(legends.Values, names.Select(n => n.Text));
                await DoneAsync();

                async Task DoneAsync()
                {
                    await TapAsync(edit, "DoneButton");
                    await AppStart.WaitUntil(() => !MopupService.Instance.PopupStack.Contains(popup) && widget.WidgetType == WidgetType.Graph, 10, "Graph widget shown again");

                    // On the widget: its legends.
                    Assert.Equal(legends, widget.ChartDataSource.ToDictionary(c => c.Tag, c => c.LegendDisplayText));
                    var shown = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ConfigurationPageTests.Descendants(main).OfType<TelnotroTags>()
                        .Where(t => widget.ChartDataSource.Contains(t.BindingContext)).ToDictionary(t => ((ChartData)t.BindingContext).Tag, t => t.Text)).Result;
                    Assert.Equal(legends, shown);

                    // As stored, which a restart reads.
                    Dictionary<string, string> stored = null;
                    await AppStart.WaitUntil(() => (stored = WidgetFactory.GetWidgetsByDashboardAsync(dashboard.DashboardId).Result.Single(w => w.WidgetID == widget.WidgetID)
                        .ChartDataSource.ToDictionary(c => c.Tag, c => c.LegendDisplayText)).Count(c => legends.GetValueOrDefault(c.Key) == c.Value) == legends.Count, 20, "Names stored");
                    Assert.Equal(legends, stored);
                }
            }
            finally
            {
                // No popup left open; back to the Devices tab, where the app starts.
                await ConfigurationPageTests.Ui(() => MopupService.Instance.PopAllAsync());
                await AppStart.ShowTabAsync(0);
            }
        }

        /// <summary>
        /// A name the field refuses ("Tank/1") typed over a channel's default name, longer than 40
        /// characters: the field shows the old name, put back once, not put back and refused in
        /// turn without end (the typing would never return).
        /// </summary>
        [Fact]
        public async Task ARefusedNameOverALongNameIsPutBackOnce()
        {
            await AppStart.MainPageAsync();
            await AppStart.ShowTabAsync(2);
            try
            {
                var (_, _, _, names, _) = await ChannelNamesAsync(Bootstrapper.Container.GetInstance<DashboardViewModel>());
                // A row with a default name, over 40 characters.
                var name = names.First(n => n.Text.Length > 40);
                var old = name.Text;
                await ConfigurationPageTests.Ui(() => name.Text = "Tank/1").WaitAsync(TimeSpan.FromSeconds(10));
                Assert.Equal(old, name.Text);
            }
            finally
            {
                // No popup left open; back to the Devices tab, where the app starts.
                await ConfigurationPageTests.Ui(() => MopupService.Instance.PopAllAsync());
                await AppStart.ShowTabAsync(0);
            }
        }

        /// <summary>
        /// A graph widget on the temperature channels of two loggers, made on the dashboards tab; its
        /// edit popup, Add channels, Next: a row for each channel, with its name.
        /// </summary>
        private static async Task<(WidgetViewModel widget, DashboardSensorSelectorPopup popup, Element edit, Entry[] names, Dictionary<string, string> legends)> ChannelNamesAsync(DashboardViewModel dashboard)
        {
            // The dashboard's widgets loaded (its loader gone), so that the new one is added to them.
            await AppStart.WaitUntil(() => !dashboard.ShowLoader, 20, "Dashboard loaded");
            int before = dashboard.Widgets.Count;
            await DevicesPageTests.Tap(dashboard.CreateWidgetCommand);
            await AppStart.WaitUntil(() => !dashboard.IsCreatingWidget && dashboard.Widgets.Count == before + 1, 20, "Widget made");
            var widget = dashboard.Widgets[^1];

            // Add channels: the temperature channel of two loggers, tapped on their tiles; Done.
            await DevicesPageTests.Tap(widget.EditWidgetViewModel.AddChannelCommand);
            var popup = await DevicesPageTests.PopupAsync<DashboardSensorSelectorPopup>();
            var selector = Bootstrapper.Container.GetInstance<SensorSelectorViewModel>();
            List<DeviceSensorsInfo> loggers = null;
            await AppStart.WaitUntil(() => (loggers = selector.FilteredDevices.OfType<DeviceSensorsInfo>()
                .Where(d => d.Sensors.Any(s => s.Data.MeasurementType.EndsWith("Temperature"))).Take(2).ToList()).Count == 2, 30, "Two loggers with a temperature channel listed");
            foreach (var logger in loggers)
            {
                // The list's tile for the logger, as the list makes it; its chips come a moment later.
                var tag = logger.Sensors.First(s => s.Data.MeasurementType.EndsWith("Temperature")).Data.Tag;
                View tile = null;
                await ConfigurationPageTests.Ui(() =>
                {
                    var list = ConfigurationPageTests.Descendants(popup).OfType<CollectionView>().First(c => c.ItemsSource == selector.FilteredDevices);
                    tile = (View)list.ItemTemplate.CreateContent();
                    tile.BindingContext = logger;
                });
                TapGestureRecognizer chip = null;
                await AppStart.WaitUntil(() => (chip = MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ConfigurationPageTests.Descendants(tile).OfType<Border>()
                    .FirstOrDefault(b => b.AutomationId == "AdvertisementTileCheckbox-" + tag)?.GestureRecognizers.OfType<TapGestureRecognizer>().Single()).Result) != null, 10, "Channel chip shown");
                await DevicesPageTests.Tap(chip.Command, chip.CommandParameter);
            }
            Assert.Equal(2, widget.ChartDataSource.Count);
            var legends = widget.ChartDataSource.ToDictionary(c => c.Tag, c => c.LegendDisplayText);
            Assert.All(legends.Values, l => Assert.False(string.IsNullOrEmpty(l)));
            await TapAsync(popup.FindByName<Element>("sensorSelector"), "DoneButton");
            await AppStart.WaitUntil(() => widget.WidgetType == WidgetType.Graph && !MopupService.Instance.PopupStack.Contains(popup), 10, "Graph widget shown");

            // Edit, Add channels, Next: a row for each channel, with its name.
            await DevicesPageTests.Tap(widget.EditChannelsCommand);
            await DevicesPageTests.Tap(widget.EditWidgetViewModel.AddChannelCommand);
            popup = await DevicesPageTests.PopupAsync<DashboardSensorSelectorPopup>();
            await TapAsync(popup.FindByName<Element>("sensorSelector"), "NextButton");
            var edit = popup.FindByName<Element>("editChannel");
            Entry[] names = null;
            await AppStart.WaitUntil(() => (names = ConfigurationPageTests.Descendants(edit).OfType<Entry>().ToArray()).Length == 2, 10, "Two channel names shown");
            return (widget, popup, edit, names, legends);
        }

        /// <summary>
        /// Taps the button, once it is shown enabled.
        /// </summary>
        private static async Task TapAsync(Element root, string automationId)
        {
            await AppStart.WaitUntil(() => MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => DevicesPageTests.FindButton(root, automationId).IsEnabled).Result, 10, automationId + " enabled");
            await ConfigurationPageTests.Ui(() => ((IButtonController)DevicesPageTests.FindButton(root, automationId)).SendClicked());
        }
    }
}
