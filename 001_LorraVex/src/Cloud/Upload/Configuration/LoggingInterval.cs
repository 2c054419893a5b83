/*
 * Holds one logging interval: type, length, sample count, sort position.
 */
namespace LorraVex.Cloud.Upload.Configuration;

public class LoggingInterval
{
    public string interval_type { get; set; }
    public int interval { get; set; }
    public double sample_count { get; set; }
    public int sort_order { get; set; }
}
