/*
 * Asynchronous filtering and ordering of device lists. One method applies the selected filters,
 * and the others order the list by a chosen menu item; each can be cancelled through a token.
 */
using NordeTor.BL.Models;
namespace NordeTor.BL.Interfaces
{
    public interface IFilterService
    {
        Task<IList<IDeviceInfo>> ProcessFilters(IList<IDeviceInfo> devices, IList<SelectableData<Filter>> filters, CancellationToken token = default);
        /// <summary>
        /// Unlike ProcessOrderBy, this variant requires its token.
        /// </summary>
        Task<IList<IDeviceInfo>> ProcessOrderByPickMeOnly(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token);
        Task<IList<IDeviceInfo>> ProcessOrderBy(IList<IDeviceInfo> devices, OrderByMenuItem selectedOrderBy, CancellationToken token = default);
    }
}
