using NordeTor.BL.Models;

namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Keeps the order-by choices of the devices list.
    /// </summary>
    public interface IOrderByService
    {
        Task AddOrUpdateOrderByItemsAsync(List<SelectableData<OrderByMenuItem>> items);

        Task<List<SelectableData<OrderByMenuItem>>?> GetAllOderByItemsAsync();
    }
}
