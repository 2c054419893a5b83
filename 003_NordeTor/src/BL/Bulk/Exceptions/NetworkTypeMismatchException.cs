/*
 * Serializable exception type for a wrong network type; it carries a message only.
 */
namespace NordeTor.BL.Bulk.Exceptions
{
    [Serializable]
    public class NetworkTypeMismatchException:Exception
    {
        public NetworkTypeMismatchException(string message) : base(message) { }
    }
}
