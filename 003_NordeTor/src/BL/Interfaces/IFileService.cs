using NordeTor.BL.Models;
namespace NordeTor.BL.Interfaces
{
    /// <summary>
    /// File access rooted at RootDirectory; paths passed in are relative to it.
    /// </summary>
    public interface IFileService
    {
        string RootDirectory { get; }
        string DetfaultLocation { get; }
        /// <summary>
        /// returns all the files in the root directory including sub folders
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        List<string> GetAllFiles(string folder = null);
        /// <summary>
        /// RunAsync treats a null result as a failed read.
        /// </summary>
        Task<byte[]> ReadFileAsync(string relativePath);
        void CreateFolder(string folderName);
        /// <summary>
        /// Deletes a file by its path relative to the root.
        /// </summary>
        void DeleteFile(string relativePath);
        /// <summary>
        /// Result tells whether the rename succeeded.
        /// </summary>
        bool RenameFile(string oldFileNew, string newFileName);
        /// <summary>
        /// Given a byte array it will create a file and return its relative path
        /// </summary>
        /// <param name="data"></param>
        /// <param name="fileName"></param>
        /// <param name="folderRelativePath"></param>
        /// <returns></returns>
        FileData CreateFile(byte[] data, string fileName, string folderRelativePath);
       
        /// <summary>
        /// Checks a path relative to the root.
        /// </summary>
        bool FileExist(string relativePath);
        /// <summary>
        /// Opens a file Picker
        /// </summary>
        /// <returns></returns>
        Task<FileData> PickFile();
        /// <summary>
        /// Lets the user choose where the bytes are saved.
        /// </summary>
        Task<FileData> PickSaveFile(byte[] data, string suggestedName, string folder = "");
        /// <summary>
        /// Saves the lines as a text file at a location the user picks.
        /// </summary>
        Task<string> PickSaveTextFile(List<string> data, string suggestedName, string folder);
        Task<string> PickSaveTextFile(string data, string suggestedName, string folder);
        string GetRootFolderPath();
        /// <summary>
        /// Removes every file in the given directory.
        /// </summary>
        void DeleteAllFilesFromDirectory( string path );
        bool IsDirectoryExists(string folderName);
        /// <summary>
        /// Overwrites an existing destination by default.
        /// </summary>
        void CopyFile(string sourceFile, string destinationFile, bool overrideExistingFile=true);
        void CopyFileToFolder(string sourceFile, string destinationFile, bool overrideExistingFile=true);
        void SaveFile(string fileName, byte[] byteArray);
        /// <summary>
        /// Gets details of all files, optionally limited to one folder.
        /// </summary>
        Task<List<FileData>> GetAllFilesInformation(string folder = null, string? folderToInclude = null);
    }
}
