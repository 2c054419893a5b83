/*
 * Body of the registration PUT; its snake_case property names become the JSON keys unchanged, as
 * RegisterDevice serializes with default settings.
 */
namespace LorraVex.Cloud.Upload.Configuration
{
    public class PutLoggerRequest
    {
        public string firmware_version { get; set; }
        public string hardware_version { get; set; }
        public bool is_active { get; set; }
        public bool is_internal { get; set; }
        public int memory { get; set; }
        public bool needs_host_ip_change { get; set; }
        public int needs_relaunch { get; set; }
        public string product_code { get; set; }
        public string serial_number { get; set; }
    }
}
