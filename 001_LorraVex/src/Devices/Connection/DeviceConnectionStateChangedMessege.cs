/*
 * Message type derived from LorraVexMessege that carries a device's serial number, the device
 * object itself and a flag for whether it has data to be read.
 */
using LorraVex.Common;
using LorraVex.Logs;
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Net.Http;
using LorraVex.Utilities;
using LorraVex.Devices.Connection;
using System.Runtime.CompilerServices;



namespace LorraVex.Devices.Connection
{
    public class DeviceConnectionStateChangedMessege :LorraVexMessege
    {  
        public String SerialNumber { get; set; }
        public IDevice Device { get; set; }
        public Boolean HasDataToBeRead { get; set; }
    }
}
