/*
 * Declares a serializable exception type that only passes its message to Exception.
 */
using System;

namespace LorraVex.Bulk.Exceptions
{
    [Serializable]
    public class EmptyFileException : Exception
    {
        public EmptyFileException(string message) : base(message)
        {
        }
    }
}
