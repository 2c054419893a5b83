/*
 * Serializable exception type for a failed upload; it carries a message only.
 */
namespace NordeTor.BL.Bulk.Exceptions
{
    [Serializable]
    public class UploadFailedException:Exception
    {
        public UploadFailedException(string message) : base(message) { }
    }
}
