/*
 * Zips a folder into a single archive on a thread pool thread and then deletes the folder. Any
 * error is logged and rethrown, so the returned task faults instead of yielding false.
 */
using System.IO;
using System.IO.Compression;
using NordeTor.UI.Interfaces;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using System.Threading.Tasks;
using System;


namespace NordeTor.UI.Services.FileService;

public class FileZipService : IZipFileService
{
    public Task<bool> ZipFileAsync(string sourceDirectory,  string destinationZipFullPath)
    {
        return Task.Run(() =>
        {
            try
            {
                // CreateFromDirectory throws if the archive already exists, so an old archive is
                // removed first.
                if (File.Exists(destinationZipFullPath))
                {
                    File.Delete(destinationZipFullPath);
                }

                // Passing true keeps the source folder itself as the top entry inside the archive.
                ZipFile.CreateFromDirectory(sourceDirectory, destinationZipFullPath, CompressionLevel.Fastest, true);

                Directory.Delete(sourceDirectory, true);
                return true;
            }
            catch (Exception ex)
            {
                ApplicationLogger._LogError(this, "Exception while zipping file: " + ex.Message);
                throw;
            }
        });
    }
}
