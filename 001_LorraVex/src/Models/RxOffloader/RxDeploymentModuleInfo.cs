namespace LorraVex.Models.RxOffloader
{
    /// <summary>
    /// Identification/config info for one module in a deployment snapshot.
    /// Only captured when the deployment included a config summary event
    /// (legacy 1.x devices and narrow mid-2.x firmware builds that omit it
    /// have no module rows to record).
    /// </summary>
    public class RxDeploymentModuleInfo
    {
        /// <summary>
        /// Matched by Sensors' ParentModuleUid and by other modules' ParentModuleUid to build the
        /// hierarchy.
        /// </summary>
        public uint Uid { get; set; }

        /// <summary>
        /// Display name as configured in HOBOconnect (ElementDescr.Tag).
        /// Falls back to ModelNumber in the UI when empty.
        /// </summary>
        public string ModuleName { get; set; }
        public string ModelNumber { get; set; }

        /// <summary>
        /// Will be null if not available
        /// </summary>
        public string SerialNumber { get; set; }
        public uint ParentModuleUid { get; set; }
        /// <summary>
        /// Seconds between stored samples; 0 means the value was not provided.
        /// </summary>
        public double LoggingIntervalSeconds { get; set; }
    }
}
