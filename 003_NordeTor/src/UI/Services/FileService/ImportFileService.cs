/*
 * Lets the user pick .hobo files with the MAUI file picker and copies them into app storage,
 * reporting the outcome as a FileImportResult rather than throwing. Files are filtered by
 * extension. In admin mode they go to a subfolder chosen by moveToReadQueue; otherwise they go to
 * the platform's root onset directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using NordeTor.BL.Helpers;
using LightInject;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Constants;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;
using LorraVex.HOBO;


namespace NordeTor.UI.Services.FileService;

public class ImportFileService : IImportFileService
{
    private readonly IFileService _fileService;

    public ImportFileService(IFileService fileService)
    {
        _fileService = fileService;
    }

    /// <summary>
    /// Allows the selection of multiple hobo files from any available location on the device.
    /// </summary>
    public async Task<FileImportResult> ImportHoboFiles(bool isInAdminMode = false, bool moveToReadQueue = false)
    {
        try
        {
            // Android filters by MIME type rather than by extension, so each picked path's
            // extension is checked again below.
            var fileTypes = new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>()
                {
                    { DevicePlatform.Android, new[] { "application/octet-stream" } },
                    { DevicePlatform.WinUI, new[] { ".hobo" } }
                }
            );
            var files = await FilePicker.PickMultipleAsync(new PickOptions { FileTypes = fileTypes });

            if (files == null)
            {
                return FileImportResult.FilesNotSelected;
            }

            // The comparison is case-sensitive. Example: three picked files with one .txt among
            // them give invalidFiles 1, so the import goes on and copies the other two. An empty
            // selection gives 0 == 0 and counts as InvalidFiles.
            var invalidFiles = files.Count(x => !Path.GetExtension(x.FullPath).Equals(".hobo"));
            if (invalidFiles == files.Count())
                return FileImportResult.InvalidFiles;


            if (isInAdminMode)
            {
                foreach (var file in files)
                {
                    if (Path.GetExtension(file.FullPath).Equals(".hobo"))
                    {
                        string folderPath = Path.Combine(_fileService.DetfaultLocation ,moveToReadQueue ? AppConstants.ReadoutUploadQueueFolderName :AppConstants.DataGapHoboFilesFolderName );  
                        Directory.CreateDirectory(folderPath);
                        // Copies replace files of the same name already in the target folder.
                        _fileService.CopyFileToFolder(file.FullPath, folderPath);
                    }
                }
            }
            else
            {
                var platformService = Bootstrapper.Container.GetInstance<IPlatformService>();
                foreach (var file in files)
                {
                    if (Path.GetExtension(file.FullPath).Equals(".hobo"))
                    {
                        Directory.CreateDirectory(platformService.GetRootOnsetDirectory());

                        string destinationFile = Path.Combine(platformService.GetRootOnsetDirectory(), file.FileName);
                        _fileService.CopyFile(file.FullPath, destinationFile);
                    }
                }
            }

            return FileImportResult.Success;

        }
        catch (Exception ex)
        {
            // Files copied before an exception stay in place even though Fail is returned.
            ApplicationLogger._LogError(ex.ToString());
            return FileImportResult.Fail;
        }
    }
}
