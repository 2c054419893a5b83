/*
 * Stores widgets inside the dashboard records held by IDashboardService and turns them back into
 * view models. Each save or delete reads all dashboards and changes the one holding the widget.
 * Commit then deletes the stored dashboards and writes the whole list back. The static commitLock
 * serialises these read-modify-write cycles and the read in GetWidgetsAsync, so a read cannot fall
 * between Commit's delete and its write. Conversion goes through WidgetDTO in both directions and
 * carries the same ChartData objects across.
 */
using LightInject;
using Newtonsoft.Json;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Constants;
using NordeTor.UI.Enums;
using NordeTor.UI.Models.Chart;
using NordeTor.UI.Services.DatabaseService;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using System.Linq;


namespace NordeTor.UI.ViewModels.Dashboard
{
    public class WidgetRepository
    {
        /// <summary>
        /// Shared by every repository (each widget has its own), so that a save completes before
        /// another save or a read of the dashboards starts.
        /// </summary>
        private static readonly SemaphoreSlim commitLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// A save made while another is in progress waits for it under commitLock, then stores the
        /// widget as it is by then.
        /// </summary>
        public async Task AddOrUpdateWidget(WidgetViewModel widgetViewModel)
        {
            await commitLock.WaitAsync();
            try
            {
                // Convert widget object to a WidgetDTO
                var widget = GetWidgetDTOByWidgetViewModel(widgetViewModel);
                // The service is resolved from the container on each call rather than held by the
                // repository.
                var dashboardService = Bootstrapper.Container.GetInstance<IDashboardService>();
                // Get all dashboards
                var directoryDashboards = new List<DashboardDTO>(await dashboardService.GetAllDashboardItemsAsync());

                // Look for dashboard
                var dashboardDTO = directoryDashboards.FirstOrDefault(d => d.Id.Equals(widget.DashboardId));

                // Dashboard not found, add and add to local list
                if (dashboardDTO == null)
                {
                    // A dashboard id missing from the store is created here, taking the widget's
                    // name and starting with no widgets. So the first save for a new dashboard
                    // also creates that dashboard.
                    dashboardDTO = new DashboardDTO();
                    dashboardDTO.Id = widgetViewModel.DashboardId;
                    dashboardDTO.DashboardName = widgetViewModel.WidgetName;
                    dashboardDTO.Widgets = new List<WidgetDTO>();
                    directoryDashboards.Add(dashboardDTO);
                }

                // Widgets are matched by WidgetId. A match is replaced at its own position, which
                // keeps widget order; otherwise the widget goes to the end.
                if (dashboardDTO.Widgets.Any(d => d.WidgetId.Equals(widget.WidgetId)))
                {
                    var oldWidget = dashboardDTO.Widgets.First(d => d.WidgetId.Equals(widget.WidgetId));
                    var widgetIndex = dashboardDTO.Widgets.IndexOf(oldWidget);
                    dashboardDTO.Widgets[widgetIndex] = widget;
                }
                else
                {
                    dashboardDTO.Widgets.Add(widget);
                }

                // Commit runs while commitLock is still held. Releasing the lock earlier would let
                // another save or read reach the store mid-rewrite.
                await Commit(directoryDashboards);
            }
            finally
            {
                commitLock.Release();
            }
        }

        /// <summary>
        /// Only loading the dashboards runs under commitLock; building view models happens after
        /// release. An unknown dashboard id, or one whose Widgets is null, yields an empty list.
        /// </summary>
        public async Task<IList<WidgetViewModel>> GetWidgetsAsync(int dashboardId)
        {
            var dashboardService = Bootstrapper.Container.GetInstance<IDashboardService>();

            List<DashboardDTO> directoryDashboards;
            await commitLock.WaitAsync();
            try
            {
                directoryDashboards = new List<DashboardDTO>(await dashboardService.GetAllDashboardItemsAsync());
            }
            finally
            {
                commitLock.Release();
            }

            var widgetsDtos = directoryDashboards.FirstOrDefault(d => d.Id.Equals(dashboardId))?.Widgets;

            if (widgetsDtos == null)
            {
                return new List<WidgetViewModel>();
            }

            var widgetList = new List<WidgetViewModel>();
            foreach (var widgetDto in widgetsDtos)
            {
                var widgetViewModel = GetWidgetViewModelByWidgetDTO(widgetDto);

                widgetList.Add(widgetViewModel);
            }

            return widgetList;
        }

        /// <summary>
        /// ShowAddChannelsButton is true only for a non-Edit widget with no series. HasAnyChannels
        /// is true once there is at least one series.
        /// </summary>
        private WidgetViewModel GetWidgetViewModelByWidgetDTO(WidgetDTO widget)
        {
            return new WidgetViewModel(
                widget.WidgetId,
                widget.DashboardId,
                widget.WidgetType)
            {
                ChartDataSource = new System.Collections.ObjectModel.ObservableCollection<ChartData>(widget.ChartDataSource),
                WidgetName = widget.WidgetName,
                ShowAddChannelsButton = widget.WidgetType != WidgetType.Edit && !(widget.ChartDataSource.Count > 0),
                HasAnyChannels = widget.ChartDataSource.Count > 0
            };
        }

        public async Task DeleteWidget(WidgetViewModel widgetViewModel)
        {
            // Convert widget object to a WidgetDTO
            var widgetDTO = GetWidgetDTOByWidgetViewModel(widgetViewModel);
            var dashboardService = Bootstrapper.Container.GetInstance<IDashboardService>();
            await commitLock.WaitAsync();
            try
            {
                // Get all dashboards
                var directoryDashboards = new List<DashboardDTO>(await dashboardService.GetAllDashboardItemsAsync());

                // Look for dashboard and widgets
                var dashboardDTO = directoryDashboards.FirstOrDefault(d => d.Id.Equals(widgetDTO.DashboardId));

                dashboardDTO.Widgets.Remove(widgetDTO);

                await Commit(directoryDashboards);
            }
            finally
            {
                commitLock.Release();
            }

            // Subscribers learn of the deletion once Commit has finished.
            GalraLio.AppMessenger.Publish(new WidgetDeletedMessage(widgetViewModel));
        }

        /// <summary>
        /// Runs under commitLock: the delete finishes before the write, and both before the lock
        /// is released.
        /// </summary>
        private async Task Commit(List<DashboardDTO> dashboards)
        {
            // Callers pass the full list read from the service, not just the changed dashboard.
            // The write follows a DeleteDashboardsAsync call that is given nothing to limit it.
            var databaseService = Bootstrapper.Container.GetInstance<IDashboardService>();
            await databaseService.DeleteDashboardsAsync();
            await databaseService.AddOrUpdateDashboardItemsAsync(dashboards);
        }

        /// <summary>
        /// ToList snapshots the series list at save time, so series added to the view model later
        /// are not in this DTO.
        /// </summary>
        private WidgetDTO GetWidgetDTOByWidgetViewModel(WidgetViewModel widgetViewModel)
        {
            return new WidgetDTO()
            {
                ChartDataSource = widgetViewModel.ChartDataSource.ToList(),
                DashboardId = widgetViewModel.DashboardId,
                WidgetId = widgetViewModel.WidgetID,
                WidgetType = widgetViewModel.WidgetType,
                WidgetName = widgetViewModel.WidgetName
            };
        }
    }
}
