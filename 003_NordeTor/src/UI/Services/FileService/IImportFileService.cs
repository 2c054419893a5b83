using System.Threading.Tasks;
using LorraVex.HOBO;

namespace NordeTor.UI.Services.FileService;

/// <summary>
/// Imports .hobo files the user picks into the app's storage.
/// </summary>
public interface IImportFileService
{
    Task<FileImportResult> ImportHoboFiles(bool isInAdminMode = false, bool moveToReadQueue = false);
}
