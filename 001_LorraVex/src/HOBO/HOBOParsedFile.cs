using System.Collections.Generic;

using LorraVex.Devices;

namespace LorraVex.HOBO
{
    /// <summary>
    /// Parsed properties and channel data for a HOBO File
    /// </summary>
    public class HOBOParsedFile : IHOBOParsedFile
    {
        /// <summary>
        /// Device associated with the HOBO File
        /// </summary>
        public IDevice Device { get; internal set; }

        /// <summary>
        /// Parsed channel data for the HOBO file
        /// </summary>
        public List<IParsedChannel> Channels { get; internal set; }

        /// <summary>
        /// Logging interval of the file in seconds
        /// </summary>
        public double LoggingInterval { get; private set; }

        /// <summary>
        /// Takes the concrete Device but exposes it as IDevice; both lists and device are stored by
        /// reference, so later changes by the caller show through.
        /// </summary>
        internal HOBOParsedFile(Device device, List<IParsedChannel> channelData)
        {
            Device = device;
            Channels = channelData;

            // Multi-rate files report the first rate only; otherwise a missing single rate yields
            // zero seconds.
            if (Device.Properties.ContainsKey("LoggingIntervals"))
                LoggingInterval = Device.Properties.MultiRateLoggingIntervals.Value[0].Interval.TotalSeconds;
            else
                LoggingInterval = Device.Properties.LoggingInterval?.Value.TotalSeconds ?? 0;
        }
    }
}
