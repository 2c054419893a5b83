/*
 * Rebuilds work items from serialized dictionaries into the given queue and returns a queue.
 */
using LorraVex.Bulk;
namespace NordeTor.BL.Interfaces
{
    public interface IWorkItemFactory
    {
        IBulkOperationQueue Build(IBulkOperationQueue queue, IEnumerable<Dictionary<string, object>> serializedWorkItemsInfo);
    }
}
