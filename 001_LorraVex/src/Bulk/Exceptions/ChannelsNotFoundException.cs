/*
 * Declares a serializable exception type that only passes its message to Exception.
 */
using System;

namespace LorraVex.Bulk.Exceptions
{
    [Serializable]
    public class ChannelsNotFoundException : Exception
    {
        public ChannelsNotFoundException(string message) : base(message)
        {
        }
    }
}
