/*
 * Wraps the application-wide logging controls reached through NorsaFen.Current and adds one step
 * to starting: the log folder is created before logging begins.
 */
using Newtonsoft.Json.Linq;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using LorraVex;
using LorraVex.Common;

namespace NordeTor.BL.Services;

public class LogService : ILogService
{
    private readonly IFileService _fileService;

    public LogService(IFileService fileService)
    {
        _fileService = fileService;
    }

    public void ClearLogs()
    {
        NorsaFen.Current.ClearLogs();
    }

    public string GetLogFolderPath()
    {
        return NorsaFen.Current.GetLogsPath();
    }

    public void StartLogging()
    {
        // Returns early when logging already runs, so the folder is created only on a real start.
        if (NorsaFen.Current.IsLoggingEnabled())
        {
            return;
        }
        INordeTorService appService = NorsaFen.Current.GetInstance<INordeTorService>();
        _fileService.CreateFolder(appService.LogFolderName);
        NorsaFen.Current.StartLogging();
    }

    public void StopLogging()
    {
        NorsaFen.Current.StopLogging();
    }
}
