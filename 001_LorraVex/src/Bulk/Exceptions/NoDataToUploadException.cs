/*
 * Declares an exception type, without the Serializable attribute, that passes its message on.
 */
using System;

namespace LorraVex.Bulk.Exceptions
{
    public class NoDataToUploadException : Exception
    {
        public NoDataToUploadException (string message) : base(message)
        {
        }
    }
}
