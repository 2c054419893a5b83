/*
 * Declares a serializable exception type whose only constructor passes its message to Exception.
 */
using System;

namespace LorraVex.Bulk.Exceptions
{
    [Serializable]
    public class DeviceAdvertisementNotFoundException : Exception
    {
        public DeviceAdvertisementNotFoundException(string message) : base(message)
        {
        }
    }
}
