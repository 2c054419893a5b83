/*
 * Serializable exception type for network failures; it carries a message only.
 */
namespace NordeTor.BL.Bulk.Exceptions
{
    [Serializable]
    public class NetworkFailedException : Exception
    {
        public NetworkFailedException(string message) : base(message) { }
    }
}
