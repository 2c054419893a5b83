/*
 * Serializable exception type that carries only a caller-supplied message.
 */
namespace NordeTor.BL.Bulk.Exceptions
{
    [Serializable]
    public class FileReadFailedException:Exception
    {
        public FileReadFailedException(string message) : base(message) { }
    }
}
