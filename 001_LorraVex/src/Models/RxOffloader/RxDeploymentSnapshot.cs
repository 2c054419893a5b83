using LorraVex.HoboTalk;
using System;
using System.Collections.Generic;

namespace LorraVex.Models.RxOffloader
{
    /// <summary>
    /// Persistable record of a deployment's device hierarchy. One snapshot is taken at the
    /// start of every offload (the first EventType=7 ConfigSummary event in the header)
    /// PER specifications from HT, only the first Event7 should be used for snapshot purposes whenever there are more than one in the header, some devices have more than one Event7 [Different behaivor between Rx REV1 and Rx GA]
    /// and opportunistically extended on every subsequent governing event. Used to backfill the
    /// device hierarchy when the archive only retained the deployment-stop event.
    /// </summary>
    public class RxDeploymentSnapshot
    {
        /// <summary>Source event's UTC time. Null for the initial snapshot taken from the original deploy record — we don't rewrite those, but the record is kept on the snapshot.</summary>
        public DateTime? Timestamp { get; set; }

        /// <summary>Sampling interval applied at deployment (seconds). Used by the backfill path to estimate sensor sample counts.</summary>
        public double LoggingIntervalSeconds { get; set; }

        /// <summary>Root device type name (e.g. "HOBO RX3004"). Carried even on session-derived snapshots because FileToJsonConverter uses it to pick REV1 vs REV2; without it the conversion would silently fail to REV1 for snapshot-found files. Originally was empty prior to being introduced.</summary>
        public string DeviceName { get; set; }

        /// <summary>Device timezone offset (UTC + this value), in seconds. Mirrors the DeviceLog's TimezoneOffset convention.</summary>
        public int TimezoneOffsetSeconds { get; set; }

        /// <summary>
        /// Start empty rather than null, so readers can loop over them without a null check.
        /// </summary>
        public List<RxDeploymentSensorInfo> Sensors { get; set; } = new List<RxDeploymentSensorInfo>();
        public List<RxDeploymentModuleInfo> Modules { get; set; } = new List<RxDeploymentModuleInfo>();
    }
}
