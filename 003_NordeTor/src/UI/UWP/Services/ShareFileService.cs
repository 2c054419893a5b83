/*
 * Copies files, or report data held in memory, into a folder the user picks. Every public method
 * first calls PickFolderForStoringFiles, and if the picker returns null (no folder chosen) it
 * returns without writing anything. Path-based sharing reads each file's bytes through
 * IFileService. Report sharing builds bytes according to the report type. Files are written under
 * their original file name, and any existing file with that name is replaced.
 */
using System.Text;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Web.WebView2.Core;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Helpers;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Models;
using LorraVex.Enums;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace NordeTor.UI.UWP.Services;
public class ShareFileService :IShareFileService
{
    private readonly IFileService _fileService;

    public ShareFileService(IFileService fileService)
    {
        _fileService = fileService;
    }

    private async Task<StorageFolder?> PickFolderForStoringFiles()
    {
        var folderPicker = new FolderPicker();
        folderPicker.SuggestedStartLocation = PickerLocationId.DocumentsLibrary;
        // A filter entry is set here; "*" lets the picker show all file types.
        folderPicker.FileTypeFilter.Add("*");

        // Get the current window's HWND by passing in the Window object so you can initialize FolderPicker
        var window = Microsoft.Maui.Controls.Application.Current?.Windows.FirstOrDefault();
        var hwnd = (window?.Handler.PlatformView as Microsoft.Maui.MauiWinUIWindow)?.WindowHandle;

        // A desktop WinUI app must give the picker its owning window handle before it can show.
        InitializeWithWindow.Initialize(folderPicker, hwnd!.Value);

        // The selected folder
        return await folderPicker.PickSingleFolderAsync();
    }

    private async Task WriteFileToSelectedFolder(string filePath,StorageFolder storageFolder)
    {
        var fileName = GetFileNameFromPath(filePath);

        var fileBytes = await _fileService.ReadFileAsync(filePath);

        // ReplaceExisting overwrites a file with the same name, so two paths with the same file
        // name leave only the one written last.
        var stream =await storageFolder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);

        await FileIO.WriteBytesAsync(stream, fileBytes);
    }

    public async Task ShareFileAsync(string filePath)
    {
        var folder = await PickFolderForStoringFiles();

        if (folder == null)
        {
            return;
        }

        await WriteFileToSelectedFolder(filePath,folder);
    }

    public async Task ShareFilesAsync(string[] filesPaths)
    {
        var folder = await PickFolderForStoringFiles();

        if(folder == null)
        {
            return;
        }

        // Files are written one at a time, and a failure ends the loop, so later files are not
        // written.
        foreach (var path in filesPaths)
        {
           await WriteFileToSelectedFolder(path,folder);
        }
    }

    public async Task ShareFilesAsync(ReportType reportType, List<(string filePath,object reportData)> fileInformation)
    {
        var folder = await PickFolderForStoringFiles();

        if (folder == null)
        {
            return;
        }

        foreach (var info in fileInformation)
        {
            var fileName = GetFileNameFromPath(info.filePath);

            byte[]? data = null;

            switch (reportType)
            {
                case ReportType.CSV:

                    // For CSV, reportData must be a List<string> holding one line per element,
                    // e.g. ["a,b","1,2"] becomes "a,b" and "1,2" joined by Environment.NewLine.
                    var csvString = string.Join(Environment.NewLine, (List<string>)info.reportData);

                    var csvbytes = Encoding.UTF8.GetBytes(csvString);

                    // Prepends the UTF-8 byte order mark so readers of the file detect its
                    // encoding.
                    data = Encoding.UTF8.GetPreamble().Concat(csvbytes).ToArray();

                    break;

                // PDF and PNG data must already be a byte array, or the cast throws.
                case ReportType.PDF:
                case ReportType.PNG:
                    data = (byte[])info.reportData;
                    break;
            }


            await PickSaveFile(data, fileName, folder);
        }
    }

    private async Task PickSaveFile(byte[] data, string suggestedName,StorageFolder storageFolder)
    {
        try
        {
            // Create the file in the target folder
            StorageFile file = await storageFolder.CreateFileAsync(suggestedName, CreationCollisionOption.ReplaceExisting);

            // Write bytes to the file
            await FileIO.WriteBytesAsync(file, data);
        }
        catch(Exception ex)
        {
            // The full exception text is logged, then rethrown, so the caller still sees the
            // failure.
            ApplicationLogger._LogError(ex.ToString(), "", "PickSaveFile");
            throw;
        }
    }

    /// <summary>
    /// Keeps only the last path segment, e.g. "C:\\x\\r.csv" gives "r.csv".
    /// </summary>
    private string GetFileNameFromPath(string filePath)
    {
        return Path.GetFileName(filePath);
    }
}
