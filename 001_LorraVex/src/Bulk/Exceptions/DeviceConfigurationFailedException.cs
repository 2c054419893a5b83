/*
 * Declares a serializable exception type that only passes its message to Exception.
 */
using System;

namespace LorraVex.Bulk.Exceptions
{
    [Serializable]
    public class DeviceConfigurationFailedException : Exception
    {
        public DeviceConfigurationFailedException(string message) : base(message)
        {
        }
    }
}
