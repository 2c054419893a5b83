/*
 * Saves and loads dashboards in a SQLite table, one row per dashboard, with its widget list stored
 * as a JSON string. Writes serialize the widgets with the shared static settings. Reads build
 * their own settings that add ColorConverter, so Color values inside widgets can come back from
 * either an object or a hex string. The delete method clears every dashboard row with one raw SQL
 * statement.
 */
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.ViewModels.Dashboard;

namespace NordeTor.UI.Services.DatabaseService
{
    public class DashboardService : IDashboardService
    {
        private readonly ISqliteRepository<DashboardDBModel> _dashboardRepository;
        /// <summary>
        /// Object reference preservation writes $id/$ref markers, so a widget object reached twice
        /// in the list is stored once and comes back as the same shared instance. The read settings
        /// must use the same mode to resolve those markers.
        /// </summary>
        private static JsonSerializerSettings _dashboardSerializationSetting = new JsonSerializerSettings()
        {
            PreserveReferencesHandling = PreserveReferencesHandling.Objects,
        };

        public DashboardService(ISqliteRepository<DashboardDBModel> dashboardRepository)
        {
            _dashboardRepository = dashboardRepository;
        }

        /// <summary>
        /// Items are processed one at a time in list order, with one lookup by DashboardId and one
        /// save per item. An id already in the table is overwritten; a new id gets a new row.
        /// </summary>
        public async Task AddOrUpdateDashboardItemsAsync(List<DashboardDTO> items)
        {
            foreach (DashboardDTO item in items)
            {
                DashboardDBModel? record = null;
                try
                {
                    record = (await _dashboardRepository.FindRecords(x => x.DashboardId == item.Id))?.FirstOrDefault();
                    if (record != null)
                    {
                        record.DashboardId = item.Id;
                        record.DashboardName = item.DashboardName;
                        // The whole widget list is serialized again and replaces the stored JSON;
                        // no merge with the earlier value takes place.
                        record.Widgets = JsonConvert.SerializeObject(item.Widgets, _dashboardSerializationSetting);
                    }
                    else
                    {
                        record = new DashboardDBModel()
                        {
                            DashboardId = item.Id,
                            DashboardName = item.DashboardName,
                            Widgets = JsonConvert.SerializeObject(item.Widgets, _dashboardSerializationSetting),
                        };
                    }

                }
                catch (InvalidOperationException e)
                {
                    this._LogError("Existing Record not found on DB. " + e.Message + " \n " + e.StackTrace, "");
                }
                catch (Exception e)
                {
                    this._LogError("Existing Record not found on DB. " + e.Message + " \n " + e.StackTrace, "");
                }

                await _dashboardRepository.AddOrUpdateRecordWithChildren(record);
                record = null;
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when loading or parsing fails, so callers see "no
        /// dashboards" after an error.
        /// </summary>
        public async Task<List<DashboardDTO>?> GetAllDashboardItemsAsync()
        {
            List<DashboardDTO> menuItems = new List<DashboardDTO>();

            try
            {
                IEnumerable<DashboardDBModel> dashboardItemsDb = await _dashboardRepository.GetAllRecords();

                // This local shadows the static field. The converter is added to this fresh
                // instance, so the static write settings stay free of ColorConverter.
                JsonSerializerSettings _dashboardSerializationSetting = new JsonSerializerSettings()
                {
                    PreserveReferencesHandling = PreserveReferencesHandling.Objects
                };

                _dashboardSerializationSetting.Converters.Add(new ColorConverter());

                foreach (DashboardDBModel item in dashboardItemsDb)
                {
                    // Each row's JSON is parsed separately. An exception on any row jumps to the
                    // catch, which discards the dashboards already parsed and returns an empty
                    // list.
                    List<WidgetDTO> Widgets = JsonConvert.DeserializeObject<List<WidgetDTO>>(item.Widgets, _dashboardSerializationSetting);
                    
                    menuItems.Add(new DashboardDTO()
                    {
                        Id = item.DashboardId,
                        DashboardName = item.DashboardName,
                        Widgets = Widgets
                    });
                }

                return menuItems;
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetAllFilterByItemsAsync. " + e.Message + " \n " + e.StackTrace, "");
                return new List<DashboardDTO>();
            }
        }

        public async Task<bool?> DeleteDashboardsAsync()
        {
            try
            {
                // Deletes every row with no WHERE clause; true means the statement ran, false
                // means it threw.
                await _dashboardRepository.ExecuteQuery("DELETE FROM DashboardDBModel ");
                return true;
            }
            catch (Exception e)
            {
                this._LogError("Exception while DeleteAllDashboards. " + e.Message + " \n " + e.StackTrace, "");
                return false;
            }
        }
    }
}
