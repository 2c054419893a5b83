/*
 * Persists queued work items as dictionaries under a settable file name, with save, load and
 * delete operations.
 */
namespace NordeTor.BL.Interfaces
{
    public interface IWorkItemSerialization
    {
        void SetWorkItemSerializationFileName(string fileName);
        void SerializeQueue(IEnumerable<Dictionary<string, object>> serializedObjectes);
        IEnumerable<Dictionary<string, object>> DeserializeQueue();
        void DeleteQueue();
    }
}
