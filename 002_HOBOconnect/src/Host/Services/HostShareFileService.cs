using NordeTor.BL.Helpers;
using NordeTor.UI.Services.FileService;
using LorraVex.Enums;

namespace HOBOconnect.Host.Services;

/// <summary>
/// Sharing on this host. On Windows a share saves the files into a folder the user picks; this
/// host has no window to show the folder picker in, so every share ends as a cancelled pick does:
/// nothing is written.
/// </summary>
public class HostShareFileService : IShareFileService
{
    public Task ShareFileAsync(string filePath)
    {
        return NoFolderPicked(1);
    }

    public Task ShareFilesAsync(string[] filesPaths)
    {
        return NoFolderPicked(filesPaths.Length);
    }

    public Task ShareFilesAsync(ReportType reportType, List<(string filePath, object reportData)> fileInformation)
    {
        return NoFolderPicked(fileInformation.Count);
    }

    private Task NoFolderPicked(int fileCount)
    {
        ApplicationLogger._LogInfo(this, $"No folder picker on this host; {fileCount} file(s) not shared", "ShareFiles");
        return Task.CompletedTask;
    }
}
