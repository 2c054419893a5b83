/*
 * Declares the logging contract: a severity enum ordered Debug to Error, and an interface to write
 * messages, switch logging on and off, clear and flush logs, and locate them.
 */
namespace LorraVex.Logs;
public enum LogLevel
{
    Debug,
    Information,
    Warning,
    Error
}
public interface ILogger
{
    void SetLogLevel(LogLevel level);

    void Verbose(string message);

    void Debug(string message);

    void Information(string message);

    void Warning(string message);

    void Error(string message);

    bool IsLoggingEnabled { get; }

    bool EnableVerboseLogging { get; set; }

    void StopLogging();

    void StartLogging();

    void ClearLogs();

    void CloseAndFlush();
    string GetLogsPath();
}
