using NordeTor.BL.Models;

namespace NordeTor.UI.Services.DatabaseService
{
    /// <summary>
    /// Keeps the filter choices of the devices list.
    /// </summary>
    public interface IFilterByService
    {
        Task AddOrUpdateFilterByItemsAsync(List<SelectableData<Filter>> items);

        Task<List<SelectableData<Filter>>?> GetAllFilterByItemsAsync();

        Task RemoveFilterByIdAsync(int filterId);
    }
}
