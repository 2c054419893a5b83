using System.Collections.ObjectModel;
using LightInject;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Dashboard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Dashboards: widgets made one after the other are stored under their own IDs, and both are
    /// read back as a restart reads them, also after one of them is edited.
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
    }
}
