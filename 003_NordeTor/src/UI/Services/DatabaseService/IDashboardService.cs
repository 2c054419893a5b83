/*
 * Declares async persistence for dashboard items: save or update a whole list, read all of them
 * back, and delete them all. The two nullable results leave room for "no data" answers.
 */
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Keeps the dashboard widgets.
    /// </summary>
    public interface IDashboardService
    {
        Task AddOrUpdateDashboardItemsAsync(List<DashboardDTO> items);

        Task<List<DashboardDTO>?> GetAllDashboardItemsAsync();

        Task<bool?> DeleteDashboardsAsync();
    }
}
