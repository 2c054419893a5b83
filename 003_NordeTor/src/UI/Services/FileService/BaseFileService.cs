/*
 * Base class for file services that work on paths relative to the platform's onset directory. Most
 * methods join a relative path to DetfaultLocation with Path.Combine, then read, list, create,
 * copy, rename or delete with System.IO. Listing covers only .hobo files at the top level of a
 * folder. The platform service is fetched from the LightInject container on every access, so the
 * container must be set up before any member is used.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Models;
using LightInject;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;


namespace NordeTor.UI.Services.FileService;

public abstract class BaseFileService
{
    protected IPlatformService _platformService => Bootstrapper.Container.GetInstance<IPlatformService>();

    /// <summary>
    /// RootDirectory and DetfaultLocation are separate platform paths; only DetfaultLocation is the
    /// base for the relative paths below.
    /// </summary>
    public string RootDirectory => _platformService.GetRootDirectory();

    public string DetfaultLocation => _platformService.GetRootOnsetDirectory();

    public virtual async Task<byte[]> ReadFileAsync(string relativePath)
    {
        string path = Path.Combine(DetfaultLocation, relativePath);

        using FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, true);

        // The buffer is sized from the length at open time, so a file that grows meanwhile is read
        // only up to that size.
        byte[] buffer = new byte[fs.Length];

        // A single ReadAsync call is not guaranteed to fill the buffer, so reads repeat until it
        // is full or the stream ends.
        int offset = 0, read;
        while (offset < buffer.Length && (read = await fs.ReadAsync(buffer, offset, buffer.Length - offset)) > 0)
            offset += read;

        return buffer;
    }

    public virtual List<string> GetAllFiles(string folder = null)
    {
        // Path.Combine returns its second argument when that argument is rooted. The default
        // therefore resolves to DetfaultLocation itself, and an absolute folder passed in is used
        // unchanged.
        folder ??= DetfaultLocation;
        string fullpath = Path.Combine(DetfaultLocation, folder);

        // Creates the folder if it is missing, so listing a new folder returns an empty list
        // instead of throwing.
        DirectoryInfo dii = Directory.CreateDirectory(fullpath);

        FileInfo[] files = dii.GetFiles("*.hobo", SearchOption.TopDirectoryOnly);

        // Sorted oldest write first and returned as full paths.
        return files.OrderBy(f => f.LastWriteTime).Select(f => f.FullName).ToList();
    }

    public void CreateFolder(string folderName)
    {
        string folderPath = Path.Combine(DetfaultLocation, folderName);

        if (!Directory.Exists(folderPath))
            Directory.CreateDirectory(folderPath);
    }

    /// <summary>
    /// File.Delete does nothing when the file is absent, but it throws when the file's folder does
    /// not exist.
    /// </summary>
    public virtual void DeleteFile(string relativePath)
    {
        File.Delete(Path.Combine(DetfaultLocation, relativePath));
    }

    /// <summary>
    /// Tries a file move first, then a folder move. Returns false when neither path exists or when
    /// the move throws, for example because the new name is already taken.
    /// </summary>
    public bool RenameFile(string oldFileNew, string newFileName)
    {
        try
        {
            var oldFilePath = Path.Combine(DetfaultLocation, oldFileNew);
            var newFilePath = Path.Combine(DetfaultLocation, newFileName);
            if (File.Exists(oldFilePath))
            {
                File.Move(oldFilePath, newFilePath);
                return true;
            }

            if (Directory.Exists(oldFilePath))
            {
                Directory.Move(oldFilePath, newFilePath);
                return true;
            }
        }
        catch (Exception e)
        {
            ApplicationLogger._LogError(this, e.Message);
        }

        return false;
    }


    public virtual FileData CreateFile(byte[] data, string fileName, string folderRelativePath)
    {
        if (data != null && !string.IsNullOrEmpty(fileName))
        {
            var path = DetfaultLocation;
            if (!string.IsNullOrEmpty(folderRelativePath))
            {
                path = Path.Combine(path, folderRelativePath);

                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
            }

            var filePath = Path.Combine(path, fileName);

            FileData fileData = new FileData()
            {
                DataArray = data,
                FileName = fileName,
                FilePath = filePath
            };

            // File.Create replaces an existing file of the same name.
            using (var fileStream = File.Create(filePath))
            {
                fileStream.Write(data, 0, data.Length);
            }

            return fileData;
        }

        // Null data or an empty name writes nothing and returns a FileData with a null array and
        // an empty name and path.
        return new FileData()
        {
            DataArray = null,
            FileName = string.Empty,
            FilePath = string.Empty
        };
    }

    public bool FileExist(string relativePath)
    {
        string path = Path.Combine(DetfaultLocation, relativePath);
        return File.Exists(path);
    }

    public bool IsDirectoryExists(string folderName)
    {
        string path = Path.Combine(DetfaultLocation, folderName);
        return Directory.Exists(path);
    }


    public void CopyFile(string sourceFile, string destinationFile, bool overrideExistingFile = true)
    {
        File.Copy(sourceFile, destinationFile, overrideExistingFile);
    }

    /// <summary>
    /// The second argument is a folder, and the source file keeps its name inside it: copying
    /// a/b.hobo to folder c gives c/b.hobo.
    /// </summary>
    public void CopyFileToFolder(string sourceFile, string destinationFile, bool overrideExistingFile = true)
    {
        string destinationPath = Path.Combine(destinationFile, Path.GetFileName(sourceFile));
        File.Copy(sourceFile, destinationPath, overrideExistingFile);
    }

    public virtual async Task<List<FileData>> GetAllFilesInformation(string folder = null,
        string folderToInclude = null)
    {
        List<FileData> fileInfoList = new List<FileData>();

        // The lambda fills the list declared above in place, so the method returns that same list
        // once the work has finished. The entries keep file system order and are not sorted.
        await Task.Run(() =>
        {
            if (string.IsNullOrEmpty(folder))
                folder = DetfaultLocation;

            string fullpath = string.IsNullOrEmpty(folder) ? DetfaultLocation : Path.Combine(DetfaultLocation, folder);

            DirectoryInfo dii = Directory.CreateDirectory(fullpath);

            FileInfo[] files = dii.GetFiles("*.hobo", SearchOption.TopDirectoryOnly);

            foreach (var file in files)
            {
                fileInfoList.Add(new FileData()
                {
                    FileName = Path.GetFileName(file.Name),
                    FilePath = file.FullName,
                    CreationTimeUTC = file.CreationTime.ToUniversalTime(),  
                    FileSize = file.Length
                });
            }

            return fileInfoList;
        });
        return fileInfoList;
    }
}
