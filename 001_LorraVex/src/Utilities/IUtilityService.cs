/*
 * Platform helpers for the default and log paths, the user name, deleting a file, and renaming one
 * with a bool result.
 */
using System.Threading.Tasks;

namespace LorraVex.Utilities
{
    public interface IUtilityService
    {
        Task<string> GetDefaultPath();
        string GetUserName();

        string GetLogsPath();

        void DeleteFile(string path);
        bool RenameFile(string oldFileNew, string newFileName);
    }
}
