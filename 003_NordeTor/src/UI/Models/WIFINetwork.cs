namespace NordeTor.UI.Models
{
    public class WIFINetwork
    {

        /// <summary>
        /// Name of the network
        /// </summary>
        public string? SSID
        {
            get;
            set;
        }

        /// <summary>
        /// SSID and Password may both be null, and nothing here checks them.
        /// </summary>
        public string? Password
        {
            get;
            set;
        }
    }
}
