namespace NordeTor.UI.Models
{
    /// <summary>
    /// A supported device entry. ModelNumber and ModelName may both be null.
    /// </summary>
    public class SupportedDeviceModel
    {
        public string? ModelNumber { get; set; }
        public string? ModelName { get; set; }

        /// <summary>
        /// Flag to indicate if the configuration UI needs to be limited.
        /// </summary>
        public bool IsLimitedConfigurationDevice { get; set; }

    }
}
