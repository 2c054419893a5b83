/*
 * Process-wide entry point for statistics: a lazily created singleton that maps category names to
 * Stats instances, creating each on first lookup. Callers set the shared start time, which each
 * device's first interval and initial delay are measured against. They then record through the
 * indexer and finally call CompileStats, which logs every category in dictionary order.
 */
using LorraVex.Logs;

namespace LorraVex.Utilities;

public class StatsManager
{
    /// <summary>
    /// Serials whose events Stats records; events for any other serial are ignored.
    /// </summary>
    public static string[] TestingLoggers = new String[] { "20338643", "20338750", "20289677", "20468868", "20467553", "20314940", "20472015", "20467357", "20467901", "20101296", "20242272", "20467795", "20433155" };

    public static bool COLLECT_STATS { get; private set; } = false;
    /// <summary>
    /// Capacity of each new per-device buffer.
    /// </summary>
    public static int CIRCULAR_BUFFER_SIZE = 1024;
    public static int PRINT_FREQUENCY = 5;
    /// <summary>
    /// Stays DateTime.MinValue until SetStartTimeToNow runs, and all first spans are measured from
    /// it.
    /// </summary>
    public DateTime START_TiME { get; private set; }
    
    public static String EVENT_ADVERTISEMENT = "Advertisement";
    public static string EVENT_OPENDEVICE = "Open Device";
    public static string EVENT_CONNECTGATT = "ConenctGATT";
    public static string EVENT_DISCOVERGATTSERVICES = "DiscoverGATTServices";
    public static string EVENT_READOUT = "Read out";
    
    static StatsManager _shared = null;

    Dictionary<string, Stats> stats;
    LorraVex.Logs.ILogger Logger;

    private StatsManager()
    {
        stats = new Dictionary<string, Stats>();
    }

    public static StatsManager Shared
    {
        get
        {
            if (_shared == null)
            {
                _shared = new StatsManager();
            }
            return _shared;
        }
    }

    /// <summary>
    /// EVENT_ADVERTISEMENT as a key turns on the per-serial file handling in Stats.CompileStats.
    /// </summary>
    public Stats this[string key]
    {
        get
        {
            if (!stats.ContainsKey(key))
            {
                stats.Add(key, new Stats(key));
            }
            return stats[key];
        }
    }

    public void SetStartTimeToNow()
    {
        START_TiME = DateTime.Now;
    }

    public Task CompileStats()
    {
        return Task.Run(async () =>
        {
            StatsLogger.Shared.Information($"\n Stats Compiled On {DateTime.Now}");
            foreach (var category in stats.Keys)
            {
                // Categories compile one at a time, each awaited before the next.
                await stats[category].CompileStats();
            }
        });
    }
}
