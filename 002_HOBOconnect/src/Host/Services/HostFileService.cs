using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace HOBOconnect.Host.Services
{
    /// <summary>
    /// File service of this host: plain files under the platform service's root folder. A file is
    /// picked through the host's file dialog, and the "pick save" methods write straight into the
    /// root folder as they do on Windows.
    /// </summary>
    public class HostFileService : NordeTor.UI.Services.FileService.BaseFileService, IFileService
    {
        public string GetRootFolderPath()
        {
            return _platformService.GetRootOnsetDirectory();
        }

        /// <summary>
        /// The host's file dialog (the Essentials file picker), offering .hobo files as the
        /// Windows picker does; null when the pick is cancelled.
        /// </summary>
        public async Task<FileData> PickFile()
        {
            var file = await Microsoft.Maui.ApplicationModel.MainThread.InvokeOnMainThreadAsync(() => Microsoft.Maui.Storage.FilePicker.PickAsync(new Microsoft.Maui.Storage.PickOptions
            {
                FileTypes = new Microsoft.Maui.Storage.FilePickerFileType(new Dictionary<Microsoft.Maui.Devices.DevicePlatform, IEnumerable<string>>
                {
                    { Microsoft.Maui.Devices.DevicePlatform.WinUI, new[] { ".hobo" } }
                })
            }));
            if (file == null)
            {
                return null;
            }

            return new FileData { DataArray = await File.ReadAllBytesAsync(file.FullPath), FileName = file.FileName, FilePath = file.FullPath, CreationTimeUTC = File.GetCreationTimeUtc(file.FullPath) };
        }

        /// <summary>
        /// Writes the bytes to root/folder. A taken name gets a new one such as "log (2).hobo", so
        /// callers must use the returned FileName and FilePath.
        /// </summary>
        public async Task<FileData> PickSaveFile(byte[] data, string suggestedName, string folder)
        {
            try
            {
                var filePath = GetUniqueFilePath(folder, suggestedName);
                await File.WriteAllBytesAsync(filePath, data);

                return new FileData { CreationTimeUTC = File.GetCreationTimeUtc(filePath), DataArray = data, FileName = Path.GetFileName(filePath), FilePath = filePath };
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveFile");
                throw;
            }
        }

        /// <summary>
        /// Writes the lines as one UTF-8 file with a byte order mark and returns an empty string.
        /// </summary>
        public async Task<string> PickSaveTextFile(List<string> data, string suggestedName, string folder)
        {
            try
            {
                var txtData = string.Join(Environment.NewLine, data);
                var bytes = System.Text.Encoding.UTF8.GetBytes(txtData);
                var byteArray = System.Text.Encoding.UTF8.GetPreamble().Concat(bytes).ToArray();
                await File.WriteAllBytesAsync(GetUniqueFilePath(folder, suggestedName), byteArray);
                return "";
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveTextFile");
                throw;
            }
        }

        /// <summary>
        /// Unlike the list overload, this one writes no byte order mark and returns the folder
        /// path, not the file path.
        /// </summary>
        public async Task<string> PickSaveTextFile(string data, string name, string folder)
        {
            try
            {
                var filePath = GetUniqueFilePath(folder, name);
                await File.WriteAllBytesAsync(filePath, System.Text.Encoding.UTF8.GetBytes(data));

                return Path.GetDirectoryName(filePath);
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "PickSaveTextFile");
                throw;
            }
        }

        /// <summary>
        /// Writes the bytes to fileName under the root folder, replacing any file of that name.
        /// </summary>
        public void SaveFile(string fileName, byte[] byteArray)
        {
            File.WriteAllBytes(Path.Combine(GetRootFolderPath(), fileName), byteArray);
        }

        /// <summary>
        /// Deletes only files directly in path and leaves subfolders alone. It stops at the first
        /// failure, which is logged, not thrown.
        /// </summary>
        public void DeleteAllFilesFromDirectory(string path)
        {
            try
            {
                var directory = new DirectoryInfo(path);
                foreach (var file in directory.GetFiles())
                {
                    file.Delete();
                }
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(this, exp.ToString(), "", "DeleteAllFilesFromDirectory");
            }
        }

        /// <summary>
        /// The data files (.hobo, .dtf, .rxhobo) in root/folder, and in each subfolder of the
        /// folder there named folderToInclude (the shuttle's readouts go into
        /// "ShuttleReadout/ShuttleReadout{date}"), as the Windows file service lists them.
        /// </summary>
        public override async Task<List<FileData>> GetAllFilesInformation(string folder = null, string folderToInclude = null)
        {
            var fileDataList = new List<FileData>();

            try
            {
                string folderPath = string.IsNullOrEmpty(folder) ? GetRootFolderPath() : Path.Combine(GetRootFolderPath(), folder);
                var folders = new List<DirectoryInfo> { Directory.CreateDirectory(folderPath) };

                foreach (var dir in Directory.EnumerateDirectories(folderPath))
                {
                    // A null folderToInclude never matches, so only the top folder is listed.
                    if (Path.GetFileName(dir).Equals(folderToInclude, StringComparison.OrdinalIgnoreCase))
                    {
                        folders.AddRange(new DirectoryInfo(dir).EnumerateDirectories());
                    }
                }

                await Task.Run(() =>
                {
                    foreach (var onsetFile in folders.SelectMany(f => f.EnumerateFiles()))
                    {
                        if (onsetFile.Name.EndsWith(".hobo") || onsetFile.Name.EndsWith(".dtf") || onsetFile.Name.EndsWith(".rxhobo"))
                        {
                            fileDataList.Add(new FileData()
                            {
                                FileName = onsetFile.Name,
                                FilePath = onsetFile.FullName,
                                CreationTimeUTC = onsetFile.CreationTimeUtc,
                                FileSize = onsetFile.Length
                            });
                        }
                    }
                });
            }
            catch (Exception exp)
            {
                ApplicationLogger._LogError(exp.ToString(), "", "GetAllFilesInformation");
            }

            return fileDataList;
        }

        /// <summary>
        /// root/folder/name, created as needed; a taken name becomes "name (2).ext", "name (3).ext"…
        /// </summary>
        private string GetUniqueFilePath(string folder, string name)
        {
            // Folders may be named with Windows separators ("ShuttleReadout\ShuttleReadout{date}").
            var folderPath = Directory.CreateDirectory(Path.Combine(GetRootFolderPath(), (folder ?? string.Empty).Replace('\\', Path.DirectorySeparatorChar))).FullName;
            var filePath = Path.Combine(folderPath, name);

            for (var number = 2; File.Exists(filePath); number++)
            {
                filePath = Path.Combine(folderPath, $"{Path.GetFileNameWithoutExtension(name)} ({number}){Path.GetExtension(name)}");
            }

            return filePath;
        }
    }
}
