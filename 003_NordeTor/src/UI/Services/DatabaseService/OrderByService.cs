/*
 * Saves and restores the device sort menu in SQLite, one row per sort option keyed by
 * PropertyName. Each row holds the display string and the IsExclusive and IsSelected flags. Saving
 * updates an existing row or, when the lookup throws InvalidOperationException, inserts a new one.
 * Loading rebuilds the SelectableData<OrderByMenuItem> list.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Models;
using NordeTor.UI.Models.Database;
using NordeTor.UI.Services.SqliteService;

namespace NordeTor.UI.Services.DatabaseService
{
    public class OrderByService : IOrderByService
    {
        private readonly ISqliteRepository<DevicesOrderByDBModel> _orderByRepository;

        public OrderByService(ISqliteRepository<DevicesOrderByDBModel> orderByRepository)
        {
            _orderByRepository = orderByRepository;
        }

        /// <summary>
        /// Items are saved one by one in list order. An exception other than
        /// InvalidOperationException leaves the loop, keeping the items already saved and skipping
        /// the rest.
        /// </summary>
        public async Task AddOrUpdateOrderByItemsAsync(List<SelectableData<OrderByMenuItem>> items)
        {
            foreach (SelectableData<OrderByMenuItem> item in items)
            {
                DevicesOrderByDBModel? record = null;

                try
                {
                    // Unlike the other services, this lookup has no null check; a new row is
                    // created only through the InvalidOperationException branch below.
                    record = await _orderByRepository.GetRecord(x => x.PropertyName == item.Data.PropertyName);
                    record.DisplayString = item.Data.DisplayString;
                    record.PropertyName = item.Data.PropertyName;
                    record.IsExclusive = item.IsExclusive;
                    record.IsSelected = item.IsSelected;
                }
                catch (InvalidOperationException e)
                {
                    this._LogError("Existing Record not found on DB. " + e.Message + " \n " + e.StackTrace, "");
                    // Builds the new row from the same values the update path would have written,
                    // so both paths store identical fields.
                    record = new DevicesOrderByDBModel()
                    {
                        DisplayString = item.Data.DisplayString,
                        PropertyName = item.Data.PropertyName,
                        IsExclusive = item.IsExclusive,
                        IsSelected = item.IsSelected
                    };
                }

                
                await _orderByRepository.AddOrUpdateRecordWithChildren(record);

            }
        }

        /// <summary>
        /// Returns an empty list instead of null when loading fails.
        /// </summary>
        public async Task<List<SelectableData<OrderByMenuItem>>?> GetAllOderByItemsAsync()
        {
            List<SelectableData<OrderByMenuItem>> menuItems = new List<SelectableData<OrderByMenuItem>>();

            try
            {
                IEnumerable<DevicesOrderByDBModel> orderByItemsDb = await _orderByRepository.GetAllRecords();

                foreach (DevicesOrderByDBModel item in orderByItemsDb)
                {
                    // Only PropertyName and DisplayString go into the menu item; the flags go on
                    // the wrapper, mirroring how they were saved.
                    menuItems.Add(new SelectableData<OrderByMenuItem>()
                    {
                        Data = new OrderByMenuItem()
                                    {
                                        PropertyName = item.PropertyName,
                                        DisplayString = item.DisplayString,
                                    },
                        IsExclusive = item.IsExclusive,
                        IsSelected = item.IsSelected
                    });
                }

                return menuItems;
            }
            catch (Exception e)
            {
                this._LogError("Exception while GetAllOderByItemsAsync. " + e.Message + " \n " + e.StackTrace, "");
                return new List<SelectableData<OrderByMenuItem>>()      ;
            }
        }
    }
}
