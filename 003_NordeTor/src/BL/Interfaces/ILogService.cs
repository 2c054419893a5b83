/*
 * Controls logging: start, stop, clear logs, and give the log folder path.
 */
namespace NordeTor.BL.Interfaces
{
    public interface ILogService
    {
        void StartLogging();
        void StopLogging();
        void ClearLogs();
        string GetLogFolderPath();
    }
}
