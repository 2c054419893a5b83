/*
 * Published by DeviceManager and DeviceHousekeeping, carrying the devices that changed.
 */
using LorraVex.Common;
using System.Collections.Generic;

namespace LorraVex.Devices.Manager
{
    public class DeviceDataChangeMessage : LorraVexMessege
    {
        public List<IDevice>? DiscoveredDevices { get; set; }
    }
}
