// Stands in for the Windows platform's FileSystem: app data and cache folders under the host's
// data folder, package files beside the program.
using Microsoft.Maui.Storage;

namespace MauiHost
{
    /// <summary>
    /// Folders under the host's data folder; the app package is the program's own folder.
    /// </summary>
    sealed class HostFileSystem : IFileSystem
    {
        readonly string _dataFolder;

        public HostFileSystem(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        public string CacheDirectory => Directory.CreateDirectory(Path.Combine(_dataFolder, "Cache")).FullName;

        public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(_dataFolder, "Data")).FullName;

        public Task<Stream> OpenAppPackageFileAsync(string filename) =>
            Task.FromResult<Stream>(File.OpenRead(PackagePath(filename)));

        public Task<bool> AppPackageFileExistsAsync(string filename) =>
            Task.FromResult(File.Exists(PackagePath(filename)));

        static string PackagePath(string filename)
        {
            ArgumentNullException.ThrowIfNull(filename);

            return Path.Combine(AppContext.BaseDirectory, filename.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
