/*
 * Sends log messages to a Serilog file sink. The file's path is fixed at construction from the
 * utility service's default path and the folder name from INordeTorService. StartLogging must run
 * first: until then, and again after StopLogging, every level method does nothing, because
 * IsLoggingEnabled is false and seriLogger is null. StartLogging installs the global static
 * Log.Logger, so StopLogging and CloseAndFlush act on that shared logger. The level switch is
 * shared with the Serilog pipeline, so EnableVerboseLogging changes filtering while logging runs.
 */
using LorraVex;
using LorraVex.Common;
using LorraVex.Utilities;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Diagnostics;
using System.IO;
using Path = System.IO.Path;

namespace LorraVex.Logs
{
    internal class TelnotroDefaultLogger : ILogger
    {
        protected Serilog.ILogger seriLogger;
        readonly IUtilityService _utilityService;
        readonly INordeTorService _nordeTorService;

        string _oldLogFolderName = "Logs";
        #region Properties

        /// <summary>
        /// Holds the current log file path.
        /// </summary>
        protected string _logFilePath;

        /// <summary>
        /// Gets the current log file path.
        /// </summary>
        public string CurrentLogFilePath
        {
            get { return _logFilePath; }
        }

        /// <summary>
        /// Holds the current logs folder path.
        /// </summary>
        protected string _logFoldersPath;

        /// <summary>
        /// Gets the current logs folder path.
        /// </summary>
        public string CurrentLogsFolderPath
        {
            get { return _logFoldersPath; }
        }

        /// <summary>
        /// States if logging is enabled.
        /// </summary>
        public bool IsLoggingEnabled { get; set; }

        /// <summary>
        /// Enables or disables verbose logging.
        /// </summary>
        private bool _enableVerboseLogging;

        /// <summary>
        /// Gets or sets the logging value.
        /// </summary>
        public bool EnableVerboseLogging
        {
            get { return _enableVerboseLogging; }
            set
            {
                _enableVerboseLogging = value;

                // This takes effect at once, because StartLogging binds the pipeline to this
                // switch.
                level.MinimumLevel = _enableVerboseLogging ? LogEventLevel.Verbose : LogEventLevel.Information;
            }
        }
        #endregion
        /// <summary>
        /// The initializer overrides the constructor's Information level, so filtering starts at
        /// Verbose until EnableVerboseLogging is first set.
        /// </summary>
        protected LoggingLevelSwitch level = new LoggingLevelSwitch(LogEventLevel.Information) { MinimumLevel = LogEventLevel.Verbose };

        string _styleError = "style=\"color: #ff0000\"";
        string _styleDebug = "style=\"color: #ff8c00\"";
        string _styleInformation = "style=\"color: #00ff00\"";
        string _styleVerbose = "style=\"color: #0000ff\"";
        string _styleWarning = "style=\"color: #ffcc00\"";

        public TelnotroDefaultLogger(IUtilityService utilityService, INordeTorService nordeTorService)
        {
            _nordeTorService = nordeTorService;
            _utilityService = utilityService;

            _logFoldersPath = _utilityService.GetLogsPath();
            // .Result blocks until GetDefaultPath finishes; the file goes in the LogFolderName
            // folder under the default path, which is resolved apart from the logs folder path
            // above.
            _logFilePath = Path.Combine(_utilityService.GetDefaultPath().Result, $"{_nordeTorService.LogFolderName}{Path.DirectorySeparatorChar}ble_telnotro_log.txt");
        }

        string ConvertToHTML(string input, LogEventLevel level)
        {
            return $"<label {GetStyle(level)}>" + input.Replace("\n", "<br>") + "</label>" + "<br>";
        }

        object GetStyle(LogEventLevel level)
        {
            switch (level)
            {
                case LogEventLevel.Debug:
                    return _styleDebug;
                case LogEventLevel.Warning:
                    return _styleWarning;
                case LogEventLevel.Information:
                    return _styleInformation;
                case LogEventLevel.Verbose:
                    return _styleVerbose;
                case LogEventLevel.Error:
                    return _styleError;
                default:
                    return "";
            }
        }

        public void Verbose(string message)
        {
            // Both checks are needed: messages sent before StartLogging or after StopLogging are
            // dropped rather than sent to a missing logger.
            if (IsLoggingEnabled && seriLogger != null)
                seriLogger.Verbose(message);
        }

        public void Debug(string message)
        {
            if (IsLoggingEnabled && seriLogger != null)
                seriLogger.Debug(message);
        }

        public void Error(string message)
        {
            if (IsLoggingEnabled && seriLogger != null)
                seriLogger.Error(message);
        }

        public void Information(string message)
        {
            if (IsLoggingEnabled && seriLogger != null)
                seriLogger.Information(message);
        }

        public void SetLogLevel(LogLevel level)
        {
           
        }

        public void Warning(string message)
        {
            if (IsLoggingEnabled && seriLogger != null)
                seriLogger.Warning(message);
        }

        public void StopLogging()
        {
            // Guarded, so a second call does nothing; CloseAndFlush writes out entries still held
            // by the buffered file sink.
            if (IsLoggingEnabled)
            {
                IsLoggingEnabled = false;
                Log.CloseAndFlush();
                seriLogger = null;                
            }
        }

        public void StartLogging()
        {
            // The old folder is renamed before the sink is built, so the log file is created
            // inside the renamed folder.
            if (Directory.Exists(_utilityService.GetDefaultPath().Result + "/" + _oldLogFolderName))
            {
                _utilityService.RenameFile(_oldLogFolderName, _nordeTorService.LogFolderName);
            }

            // The sink accepts every level and leaves filtering to the switch. It buffers writes
            // and flushes every 30 seconds, starts a new file past 100,000,000 bytes and keeps at
            // most 4 files.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.ControlledBy(level)
                .Enrich.With(new ThreadIdEnricher())
                .WriteTo.File(CurrentLogFilePath, LogEventLevel.Verbose, "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} ({ThreadId}) {Message}{Exception}\n"
                    , fileSizeLimitBytes: 100000000, buffered: true, flushToDiskInterval: TimeSpan.FromSeconds(30), rollingInterval: RollingInterval.Infinite, rollOnFileSizeLimit: true, retainedFileCountLimit: 4 )
                .CreateLogger();

            seriLogger = Log.Logger;
            IsLoggingEnabled = true;
        }

		public void ClearLogs()
		{
            // Resolves the utility service through NorsaFen.Current rather than the injected one,
            // then deletes whatever the logs path points to.
            var utilityService = NorsaFen.Current.GetInstance<IUtilityService>();
            var path = utilityService.GetLogsPath();
            utilityService.DeleteFile(path);
		}

		public void CloseAndFlush()
		{
			Log.CloseAndFlush();
		}

		public string GetLogsPath()
		{
            var utilityService = NorsaFen.Current.GetInstance<IUtilityService>();
            return utilityService.GetLogsPath();
		}

		/// <summary>
		/// Supplies the ThreadId property used by the output template; AddPropertyIfAbsent leaves
		/// any existing ThreadId as it is.
		/// </summary>
		class ThreadIdEnricher : ILogEventEnricher
        {
            public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
            {
                logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ThreadId", Environment.CurrentManagedThreadId));
            }
        }
    }
}
