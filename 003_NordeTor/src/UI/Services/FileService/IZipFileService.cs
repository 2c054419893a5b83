using System.Threading.Tasks;

namespace NordeTor.UI.Services.FileService;

/// <summary>
/// Packs a folder into a zip file.
/// </summary>
public interface IZipFileService
{
    Task<bool> ZipFileAsync(string sourceDirectory, string destinationZipFullPath);
}
