/*
 * Holds a logger model number with its display name for selection lists.
 */
namespace NordeTor.UI.ViewModels.BulkConfiguration
{
    public class DeviceSummary
    {
        public string DeviceName { get; set; }

        public short ModelNumber { get; set; }
    }
}
