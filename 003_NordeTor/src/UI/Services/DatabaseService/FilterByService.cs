/*
 * Saves and restores the device filter menu in SQLite, one row per filter keyed by FilterId. Each
 * row holds the display name and the IsExclusive and IsSelected flags. Saving updates a matching
 * row or creates a new one. Loading rebuilds SelectableData<Filter> items, and a separate method
 * deletes one filter by id.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;

namespace NordeTor.UI.Services.DatabaseService
{
    public class FilterByService : IFilterByService
    {
        private readonly ISqliteRepository<DevicesFilterByDBModel> _filterByRepository;

        public FilterByService(ISqliteRepository<DevicesFilterByDBModel> filterByRepository)
        {
            _filterByRepository = filterByRepository;
        }


        /// <summary>
        /// Upserts each item in list order, doing a lookup by item.Data.Id and then a save. If the
        /// lookup throws, that item is logged and skipped while later items are still processed.
        /// </summary>
        public async Task AddOrUpdateFilterByItemsAsync(List<SelectableData<Filter>> items)
        {
            foreach (SelectableData<Filter> item in items)
            {
                DevicesFilterByDBModel? record = null;
                try
                {
                    // Takes the first match, so if two rows share a FilterId, only that first one
                    // is updated.
                    record = (await _filterByRepository.FindRecords(x => x.FilterId == item.Data.Id))?.FirstOrDefault();
                    if(record != null)
                    {
                        record.DisplayName = item.Data.DisplayName;
                        record.FilterId = item.Data.Id;
                        record.IsExclusive = item.IsExclusive;
                        record.IsSelected = item.IsSelected;
                    }
                    else
                    {
                        record = new DevicesFilterByDBModel()
                        {
                            DisplayName = item.Data.DisplayName,
                            FilterId = item.Data.Id,
                            IsExclusive = item.IsExclusive,
                            IsSelected = item.IsSelected,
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

                // A record stays null only when the lookup threw, so this guard keeps a failed
                // item out of the save call.
                if (record != null)
                {
                    await _filterByRepository.AddOrUpdateRecordWithChildren(record);
                }
                record = null;
            }
        }
        

        /// <summary>
        /// Returns an empty list on failure, never null.
        /// </summary>
        public async Task<List<SelectableData<Filter>>?> GetAllFilterByItemsAsync()
        {
            List<SelectableData<Filter>> menuItems = new List<SelectableData<Filter>>();

            try
            {
                IEnumerable<DevicesFilterByDBModel> filteredItemsDb = await _filterByRepository.GetAllRecords();
                // Each row becomes a Filter holding only Id and DisplayName; the two selection
                // flags go on the SelectableData wrapper.
                foreach (DevicesFilterByDBModel item in filteredItemsDb)
                {
                    menuItems.Add(new SelectableData<Filter>()
                    {
                        Data = new Filter()
                        {
                            Id = item.FilterId,
                            DisplayName = item.DisplayName
                        },
                        IsExclusive = item.IsExclusive,
                        IsSelected = item.IsSelected
                    });
                }

                return menuItems;
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetAllFilterByItemsAsync. " + e.Message + " \n " + e.StackTrace, "");
                return new List<SelectableData<Filter>>();
            }
        }

        /// <summary>
        /// Deletes the first row with this FilterId; an id with no row leaves the table unchanged.
        /// Only InvalidOperationException is caught here, so other exceptions reach the caller.
        /// </summary>
        public async Task RemoveFilterByIdAsync(int filterId)
        {
            try
            {
                var filter = (await _filterByRepository.FindRecords(x => x.FilterId == filterId))?.FirstOrDefault();
                if (filter != null)
                {
                    await _filterByRepository.DeleteRecord(filter);
                }
            }
            catch (InvalidOperationException e)
            {
                this._LogError("Existing Record not found on DB. " + e.Message + " \n " + e.StackTrace, "");
            }
        }
    }
}
