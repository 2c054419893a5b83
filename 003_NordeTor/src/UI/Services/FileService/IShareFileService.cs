using LorraVex.Enums;

namespace NordeTor.UI.Services.FileService;

/// <summary>
/// Hands exported files to the platform for sharing or saving.
/// </summary>
public interface IShareFileService
{
    Task ShareFileAsync(string filePath);

    Task ShareFilesAsync(string[] filesPaths);

    /// <summary>
    /// Writes each file in the format of the report type.
    /// </summary>
    Task ShareFilesAsync(ReportType reportType, List<(string filePath, object reportData)> fileInformation);
}
