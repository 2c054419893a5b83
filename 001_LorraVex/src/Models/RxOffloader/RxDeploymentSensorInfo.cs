using LorraVex.HoboTalk;

namespace LorraVex.Models.RxOffloader
{
    /// <summary>
    /// Identification/config info for one sensor in a deployment snapshot,
    /// captured alongside each RxLogger when the config summary event is read
    /// from the device. Label is the user-supplied display name from
    /// ElementDescr.Tag. Status is filtered against the deploy UID set — the
    /// enumerator only surfaces deployed components, so this only ever carries
    /// Present / Missing / Future (never Unconfigured or Deleted).
    /// </summary>
    public class RxDeploymentSensorInfo
    {
        /// <summary>
        /// The sensor UID. Used internally for matching against measurement records, but not displayed in the UI since consumer does not require this info.
        /// Marked internal to avoid breaking consumers.
        /// </summary>
        internal uint Uid { get; set; }
        /// <summary>
        /// Identification fields are copied as read and may be null or empty.
        /// </summary>
        public string ModelNumber { get; set; }
        public string SerialNumber { get; set; }
        public string Label { get; set; }
        public ComponentStatus Status { get; set; }

        /// <summary>
        /// Pre-formatted "low alarm" string (e.g. ">32.0 °C" or "≥ 32.0 °C").
        /// Stored verbatim from the binary records so it round-trips through
        /// snapshot serialization without losing operator/unit precision.
        /// </summary>
        public string LowAlarmFormatted { get; set; }

        /// <summary>
        /// Pre-formatted "high alarm" string (e.g. "<11.0 °C" or "≤ 11.0 °C").
        /// </summary>
        public string HighAlarmFormatted { get; set; }
        /// <summary>
        /// Uid of the module this sensor sits under, as in RxDeploymentModuleInfo.Uid.
        /// </summary>
        public uint ParentModuleUid { get; set; }

        /// <summary>
        /// Time between consecutive measurements written to disk for this sensor,
        /// in seconds. Additional data for convenient renders in UI
        /// Mirrors the same field on <see cref="RxLoggerInfo"/> /
        /// <see cref="IRxLogger"/>, 0 means the offload flow didn't provide.
        /// </summary>
        public double LoggingIntervalSeconds { get; set; }

        /// <summary>
        /// Optional: product code (e.g. "SMH100‑D12‑ULR"), provided by consumer to support renders in their UI
        /// </summary>
        public string ProductCode { get; set; }
    }
}
