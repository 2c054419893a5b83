/*
 * Sets up a separate log that writes statistics as bare message lines to a timestamped CSV file
 * under the app's default path and to debug output. ThreadIdEnricher attaches the managed thread
 * id to each event, though the template prints only the message. The logger is built lazily on the
 * first read of Shared, with its two services resolved from NorsaFen.Current.
 */
using Serilog;
using Serilog.Events;
using Serilog.Core;
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Utilities;

class ThreadIdEnricher : ILogEventEnricher
{
    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        logEvent.AddPropertyIfAbsent(
            propertyFactory.CreateProperty("ThreadId", Environment.CurrentManagedThreadId));
    }
}

class StatsLogger : TelnotroDefaultLogger
{
    static StatsLogger _shared;

    private StatsLogger(IUtilityService utilityService, INordeTorService nordeTorService) : base(utilityService, nordeTorService)
    {
        // The creation time in the name gives each new instance its own file.
        _logFilePath = $"Logs{Path.DirectorySeparatorChar}ble_telnotro_stats{DateTime.Now.ToString("ddMMyyHHmmss")}.csv";
        // .Result blocks until the default path is resolved.
        _logFilePath = Path.Combine(utilityService.GetDefaultPath().Result, _logFilePath);
        
        // File sink: 1 GiB size limit, buffered writes flushed every second, daily rolling, at
        // most 31 files kept.
        seriLogger = new LoggerConfiguration()
            .Enrich.With(new ThreadIdEnricher())
            .MinimumLevel.ControlledBy(this.level)
            .WriteTo.File(_logFilePath, LogEventLevel.Verbose, "{Message}\n", null, 1073741824L, null, true, false, new TimeSpan(0, 0, 1), Serilog.RollingInterval.Day, false, 31, null, null, default)
            .WriteTo.Debug(LogEventLevel.Verbose, "{Message}\n")
            .CreateLogger();
    }

    public new static StatsLogger Shared
    {
        get
        {
            if (_shared == null)
            {
                _shared = new(NorsaFen.Current.GetInstance<IUtilityService>(""), NorsaFen.Current.GetInstance<INordeTorService>(""));
            }
            return _shared;
        }
    }
}
