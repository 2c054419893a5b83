/*
 * Reads, writes, lists, copies and deletes files for the app on Windows, with relative paths
 * resolved against the root directory that the inherited _platformService reports. PickFile and
 * PickFolder show system pickers bound to the app window, while the save methods first make sure a
 * subfolder of the root exists, then write a new file whose name is made unique on collision. The
 * synchronous members wrap StorageFile calls in Task.Run(...).Wait(), so they block the caller
 * until the async work ends. Most failures are logged through ApplicationLogger, then either
 * rethrown or turned into an empty result, depending on the method.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using NordeTor.UI.Constants;
using Microsoft.Maui.ApplicationModel;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT;
using WinRT.Interop;

namespace NordeTor.UI.UWP.Services
{
    public class FileService : NordeTor.UI.Services.FileService.BaseFileService, IFileService
    {

        public string GetRootFolderPath()
        {
            // Every relative path in this class is combined with this directory, so it is the
            // single base for all stored files.
            return _platformService.GetRootOnsetDirectory();
        }

        public async Task<FileData> PickFile()
        {
            try
            {
                // The picker is run on the main thread, and this source carries its result or
                // exception back to the awaiting caller.
                var tcs = new TaskCompletionSource<StorageFile>();

                var picker = new FileOpenPicker();

                nint windowHandle = WindowNative.GetWindowHandle(AppConstants.window);

                picker.ViewMode = PickerViewMode.List;
                picker.SuggestedStartLocation = PickerLocationId.DocumentsLibrary;

                picker.SuggestedStartLocation = PickerLocationId.DocumentsLibrary;
                picker.FileTypeFilter.Add(".hobo");
                // The picker must be tied to the app's native window handle before it is shown, or
                // it has no owner window.
                WinRT.Interop.InitializeWithWindow.Initialize(picker, windowHandle);
                StorageFile file = null;
                // file is assigned inside the callback before SetResult runs, so once tcs.Task
                // completes the outer variable holds the pick, or null if the user cancelled.
                MainThread.BeginInvokeOnMainThread(async () => {
                    try
                    {
                        file = await picker.PickSingleFileAsync();
                        tcs.SetResult(file);
                    }
                    catch (Exception exc)
                    {
                        // A picker failure is passed through the task, so the await below throws
                        // it into the outer catch, where it is logged and rethrown.
                        tcs.SetException(exc);
                    }
                });
                await tcs.Task;

                if (file != null)
                {
                    using var stream = await file.OpenReadAsync();
                    // stream.Size is a ulong; the array is sized to the whole file, so the entire
                    // file is read into memory at once.
                    byte[] ret = new byte[stream.Size];

                    using (var dr = new Windows.Storage.Streams.DataReader(stream))
                    {
                        // LoadAsync must buffer the bytes before ReadBytes can fill the array;
                        // ReadBytes fills exactly ret.Length bytes.
                        await dr.LoadAsync((uint)stream.Size);
                        dr.ReadBytes(ret);
                    }
                    return new FileData { DataArray = ret, FileName = file.Name, FilePath = file.Path, CreationTimeUTC = file.DateCreated.UtcDateTime };
                }
                else
                    return null;
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickFile");
                throw;
            }
        }

        public async Task<string> PickFolder()
        {
            // Unlike PickFile, this runs on the calling thread without a main-thread dispatch.
            var picker = new FolderPicker(){ SuggestedStartLocation = PickerLocationId.Desktop };
            var windowHandle = WindowNative.GetWindowHandle(AppConstants.window);
            InitializeWithWindow(picker, windowHandle);

            picker.ViewMode = PickerViewMode.Thumbnail;
            picker.FileTypeFilter.Add("*");

            var folder = await picker.PickSingleFolderAsync();
            // A cancelled pick gives an empty string rather than null.
            return folder != null ? folder.Path : string.Empty;
        }

        /// <summary>
        /// Returns the same picker it was given, so the call can be chained; the native handle is
        /// attached in place.
        /// </summary>
        private static FolderPicker InitializeWithWindow(FolderPicker obj, nint windowHandle)
        {
            WinRT.Interop.InitializeWithWindow.Initialize(obj, windowHandle);
            return obj;
        }

        public async Task<FileData> PickSaveFile(byte[] data, string suggestedName, string folder)
        {
            try
            {
                var rootFolderPath = GetRootFolderPath();

                // CreateFolder blocks until the subfolder exists, so GetFolderFromPathAsync can
                // find it; with a null or empty folder nothing is created and the root itself is
                // used.
                CreateFolder(folder);
                var storageFolder = await StorageFolder.GetFolderFromPathAsync(Path.Combine(rootFolderPath, folder));
                // GenerateUniqueName means an existing file is never overwritten; the new file may
                // get a numbered variant of suggestedName, so callers must read FileName and
                // FilePath from the result.
                var storageFile = await storageFolder.CreateFileAsync(suggestedName, CreationCollisionOption.GenerateUniqueName);
                await FileIO.WriteBytesAsync(storageFile, data);
                var basicProperties = await storageFile.GetBasicPropertiesAsync();

                // The returned data is the caller's own array, not a read-back of the written
                // file.
                return new FileData { CreationTimeUTC = basicProperties.ItemDate.UtcDateTime, DataArray= data, FileName=  storageFile.Name, FilePath = storageFile.Path };
            }
            catch (Exception exp) { 
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveFile");
                throw;
            }
        }

        public async Task<string> PickSaveTextFile(List<string> data, string suggestedName, string folder)
        {
            try
            {
                var folderPath = Path.Combine(GetRootFolderPath(), folder);

                CreateFolder(folder);
                var storageFolder = await StorageFolder.GetFolderFromPathAsync(folderPath);
                var storageFile = await storageFolder.CreateFileAsync(suggestedName, CreationCollisionOption.GenerateUniqueName);
                // Lines are joined with Environment.NewLine, for example ["a", "b"] becomes "a",
                // newline, "b" with no trailing newline.
                var txtData = string.Join(Environment.NewLine, data);
                var bytes = System.Text.Encoding.UTF8.GetBytes(txtData);
                // The UTF-8 preamble is prepended, so ["a", "b"] yields 3 preamble bytes plus 4
                // text bytes (a, CR, LF, b) = 7 bytes written.
                var byteArray = System.Text.Encoding.UTF8.GetPreamble().Concat(bytes).ToArray();
                await FileIO.WriteBytesAsync(storageFile, byteArray);
                // Returns an empty string on success rather than a path.
                return "";
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveTextFile");
                throw;
            }
        }


        /// <summary>
        /// Unlike the list overload, this writes the UTF-8 bytes without a preamble and returns the
        /// folder path, not the path of the created file.
        /// </summary>
        public async Task<string> PickSaveTextFile(string data, string name, string folder)
        {
            try
            {
                var rootFolderPath = GetRootFolderPath();
                var folderPath = Path.Combine(rootFolderPath, folder);

                CreateFolder(folder);
                var storageFolder = await StorageFolder.GetFolderFromPathAsync(folderPath);
                var storageFile = await storageFolder.CreateFileAsync(name, CreationCollisionOption.GenerateUniqueName);
                var byteArray = System.Text.Encoding.UTF8.GetBytes(data);
                await FileIO.WriteBytesAsync(storageFile, byteArray);

                return folderPath;
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveTextFile");
                throw;
            }
        }

        public void CreateFolder(string folderName)
        {
            // Null or empty means the root itself, which needs no creation.
            if (string.IsNullOrEmpty(folderName))
            {
                return;
            }

            // The async work runs on the thread pool and Wait blocks here, so the folder exists
            // when this method returns, unless an error was logged.
            Task.Run(async () =>
            {
                try
                {
                    var folderPath = Path.Combine(_platformService.GetRootOnsetDirectory(), folderName);
                    var folderToSavePath = await StorageFolder.GetFolderFromPathAsync(_platformService.GetRootOnsetDirectory());
                    // TryGetItemAsync returns null instead of throwing when nothing has this name;
                    // if any item already has the name, no folder is created.
                    var folders = await folderToSavePath.TryGetItemAsync(folderName);
                    if (folders == null)
                    {
                        await folderToSavePath.CreateFolderAsync(folderName);
                    }
                }
                catch (Exception exp)
                {
                    // Errors are logged but not rethrown, so a failure here shows up later when
                    // the caller tries to open the folder.
                    ApplicationLogger._LogError(exp.ToString(), "", "CreateFolder");
                }
            }).Wait();
        }

        public override List<string> GetAllFiles(string folder = null)
        {
            try
            {
                // A null or empty folder lists the root itself.
                var folderPath = string.IsNullOrEmpty(folder) ? _platformService.GetRootOnsetDirectory() : Path.Combine(_platformService.GetRootOnsetDirectory(), folder);
                StorageFolder readoutFolder = null;

                // Each Task.Run(...).Wait() turns an async call into a blocking one; exceptions
                // arrive wrapped in an AggregateException and are caught below.
                Task.Run(async () => readoutFolder = await StorageFolder.GetFolderFromPathAsync(folderPath)).Wait();

                IReadOnlyList<StorageFile> allFiles = default;

                Task.Run(async () => allFiles = await readoutFolder.GetFilesAsync(Windows.Storage.Search.CommonFileQuery.OrderByName)).Wait();

                // Only full paths are returned, in the name order the query requests.
                return allFiles?.Select(f => f.Path).ToList();
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "GetAllFiles");
            }

            // Reached only after a logged failure, so callers get an empty list instead of an
            // exception.
            return new List<string>();
        }

        public override async Task<byte[]> ReadFileAsync(string relativePath)
        {
            try
            {
                // Path.Combine returns relativePath unchanged when it is already rooted, so an
                // absolute path also works here.
                var fullPath = Path.Combine(_platformService.GetRootOnsetDirectory(), relativePath);
                var folderPath = Path.GetDirectoryName(fullPath);
                var folder = await StorageFolder.GetFolderFromPathAsync(folderPath);
                var fileName = Path.GetFileName(fullPath);
                // A missing file throws here; the exception is logged and rethrown to the caller.
                var file = await folder.GetFileAsync(fileName);
                using (Stream fileStream = await file.OpenStreamForReadAsync())
                using (var memoryStream = new MemoryStream())
                {
                    await fileStream.CopyToAsync(memoryStream);

                    return memoryStream.ToArray();
                }
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "ReadFileAsync");
                throw;
            }
        }
        public override FileData CreateFile(byte[] data, string fileName, string relativePath)
        {
            FileData storageFile = null;

            // Blocks on the async save; if PickSaveFile throws, Wait rethrows it wrapped in an
            // AggregateException and the log line below is skipped.
            Task.Run(async () =>
            {
                storageFile = await PickSaveFile(data, fileName, relativePath);
            }).Wait();

            ApplicationLogger._LogInfo(this, "CreateFile Called " + fileName, "CreateFile");

            // The returned FileName may differ from fileName because the save makes names unique.
            return storageFile;
        }

        public override void DeleteFile(string fullPath)
        {
            StorageFolder folder = null;

            var rootPath = GetRootFolderPath();
            // A path that does not contain the root text is treated as relative and joined to the
            // root, for example "Data\\a.hobo" becomes root\\Data\\a.hobo.
            if(!fullPath.Contains(rootPath))
            {
                fullPath = Path.Combine(rootPath, fullPath);
            }

            var folderPath = Path.GetDirectoryName(fullPath);

            // The folder is resolved first, and the second task uses it, so the two waits must
            // stay in this order.
            Task.Run(async () => folder = await StorageFolder.GetFolderFromPathAsync(folderPath)).Wait();

            Task.Run(async () =>
            {
                var fileName = Path.GetFileName(fullPath);
                // There is no catch here; a missing file or folder reaches the caller as an
                // AggregateException from Wait.
                var file = await folder.GetFileAsync(fileName);
                await file.DeleteAsync();
            }).Wait();
        }

        public bool RenameFile(string relativePath, string name)
        {
            StorageFolder folder = null;

            var rootPath = GetRootFolderPath();
            var fullPath = Path.Combine(rootPath, relativePath);
            var folderPath = Path.GetDirectoryName(fullPath);

            Task.Run(async () => folder = await StorageFolder.GetFolderFromPathAsync(folderPath)).Wait();

            Task.Run(async () =>
            {
                var fileName = Path.GetFileName(fullPath);
                var file = await folder.GetFileAsync(fileName);
                // name is only the new file name; the file stays in the same folder.
                await file.RenameAsync(name);
            }).Wait();

            // Returns true whenever no exception was thrown; failures surface from Wait instead of
            // as false.
            return true;
        }

        public void CopyFile(string sourceFile, string destinationFile, bool overrideExistingFile = true)
        {
            Task.Run(async () => {
                // destinationFile may name a file; its file-name text is removed so the rest is
                // taken as the target folder, for example "C:\\out\\x.hobo" becomes "C:\\out\\".
                var fileName = Path.GetFileName(destinationFile);
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    destinationFile = destinationFile.Replace(fileName, "");
                }

                StorageFile sourceStorageFile = await StorageFile.GetFileFromPathAsync(sourceFile);
                StorageFolder destinationStorageFolder = await StorageFolder.GetFolderFromPathAsync(destinationFile);

                // The copy keeps the source file's name, not the destination's;
                // overrideExistingFile chooses between replacing an existing copy and making a
                // uniquely named one.
                await sourceStorageFile.CopyAsync(destinationStorageFolder, System.IO.Path.GetFileName(sourceFile), overrideExistingFile ? NameCollisionOption.ReplaceExisting : NameCollisionOption.GenerateUniqueName);
            }).Wait();
        }

        public void CopyFileToFolder(string sourceFile, string destinationFile, bool overrideExistingFile = true)
        {
            Task.Run(async () => {
                StorageFile sourceStorageFile = await StorageFile.GetFileFromPathAsync(sourceFile);
                // Here destinationFile is used directly as a folder path, without removing a file
                // name.
                StorageFolder destinationStorageFolder = await StorageFolder.GetFolderFromPathAsync(destinationFile);

                await sourceStorageFile.CopyAsync(destinationStorageFolder, System.IO.Path.GetFileName(sourceFile), overrideExistingFile ? NameCollisionOption.ReplaceExisting : NameCollisionOption.GenerateUniqueName);
            }).Wait();
        }

        public void DeleteAllFilesFromDirectory(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);
                // Only files directly in the folder are deleted, not subfolders or their contents.
                foreach (var file in directory.GetFiles())
                {
                    // The first failing delete ends the loop; files already deleted stay deleted
                    // and the error is only logged.
                    file.Delete();
                }
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(this, exp.ToString(), "", "DeleteAllFilesFromDirectory");
            }
        }

        public override async Task<List<FileData>> GetAllFilesInformation(string folder = null, string folderToInclude = null)
        {
            var fileDataList = new List<FileData>();

            try
            {
                string folderPath = string.IsNullOrEmpty(folder) ? GetRootFolderPath() : Path.Combine(GetRootFolderPath(), folder);
                var readoutFolder = await StorageFolder.GetFolderFromPathAsync(folderPath);
                var filesInRootFolder = await readoutFolder.GetFilesAsync(Windows.Storage.Search.CommonFileQuery.DefaultQuery);

                foreach(var onsetFile in filesInRootFolder)
                {
                    // The extension test is case-sensitive, so ".HOBO" is skipped.
                    if (onsetFile.Path.EndsWith(".hobo") || onsetFile.Path.EndsWith(".dtf") || onsetFile.Path.EndsWith(".rxhobo"))
                    {
                        var basicFileProperties = await onsetFile.GetBasicPropertiesAsync();
                        fileDataList.Add(new FileData()
                        {
                            FileName = onsetFile.Name,
                            FilePath = onsetFile.Path,
                            CreationTimeUTC = basicFileProperties.ItemDate.UtcDateTime,
                            FileSize = (long)basicFileProperties.Size
                        });
                    }
                }

                // Only the subfolder whose name equals folderToInclude, ignoring case, is scanned;
                // a null folderToInclude matches none.
                foreach(var dir in Directory.EnumerateDirectories(folderPath))
                {
                    var currentDir = Path.GetFileName(dir);
                    if (!currentDir.Equals(folderToInclude, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    var settingsFolder = Path.Combine(folderPath, currentDir);

                    // Files are collected from each child folder of the matched subfolder, not
                    // from the subfolder itself. With folder "Data" and folderToInclude
                    // "Settings", root\\Data\\Settings\\X\\a.hobo is listed but
                    // root\\Data\\Settings\\b.hobo is not.
                    foreach (var settingDir in Directory.EnumerateDirectories(settingsFolder))
                    {
                        readoutFolder = await StorageFolder.GetFolderFromPathAsync(settingDir);
                        filesInRootFolder = await readoutFolder.GetFilesAsync(Windows.Storage.Search.CommonFileQuery.DefaultQuery);

                        foreach (var onsetFile in filesInRootFolder)
                        {
                            if (onsetFile.Path.EndsWith(".hobo") || onsetFile.Path.EndsWith(".dtf") || onsetFile.Path.EndsWith(".rxhobo"))
                            {
                                var basicFileProperties = await onsetFile.GetBasicPropertiesAsync();
                                fileDataList.Add(new FileData()
                                {
                                    FileName = onsetFile.Name,
                                    FilePath = onsetFile.Path,
                                    CreationTimeUTC = basicFileProperties.ItemDate.UtcDateTime,
                                    FileSize = (long)basicFileProperties.Size
                                });
                            }
                        }
                    }
                }

                return fileDataList;
            }
            catch(Exception exp)
            {
                // On failure the entries gathered so far are still returned, so the list may be
                // partial.
                ApplicationLogger._LogError(exp.ToString(), "", "GetAllFilesInformation");
            }

            return fileDataList;
        }
    }
}
