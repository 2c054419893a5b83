using LorraVex.Common;
using LorraVex.Devices.Manager;
using LorraVex.Logs;
using System;

namespace LorraVex
{
    public interface INorsaFen
    {
        /// <summary>
        /// Returns the session so calls can be chained after initialization.
        /// </summary>
        INorsaFen Init(SDKMode mode, SDKUnits units, string launcher, IResourceService resourceService);
        void Subscribe<ILorraVexMessage>(Action<ILorraVexMessage> handler);
        void Unsubscribe<ILorraVexMessage>(Action<ILorraVexMessage> handler);
        string Launcher { get; }
        SDKMode SDKMode { get; }
        SDKUnits SDKUnits { get; }
        ILogger Logger { get; }
        IDeviceManager DeviceManager { get; }
    }

    /// <summary>
    /// This is the mode of the SDK that the application is attempting to use
    /// </summary>
    public enum SDKMode
    {
        /// <summary>
        /// MX limits supported device types to MX models; All allows every supported type, through
        /// GetSupportedDeviceTypes.
        /// </summary>
        MX,
        All,
    }

    /// <summary>
    /// This defines the units of the SDK that the application is attempting to use
    /// </summary>
    public enum SDKUnits
    {
        /// <summary>
        /// US and SI choose the unit system used to present values.
        /// </summary>
        US,
        SI,
    }
}
