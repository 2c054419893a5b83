/*
 * Supplies file-system paths for the app. The default path is a LocalState folder under a fixed
 * package folder in the user's local application data, created on first request if it is missing.
 * The logs path is a ".Logs" folder beneath it.
 */
using LorraVex.Utilities;
using System;
using System.IO;
using System.Threading.Tasks;

namespace LorraVex.UWP.Utilities
{
    public class UtilityServiceImplementation : IUtilityService
    {
        public UtilityServiceImplementation()
        {
        }

        public void DeleteFile(string path)
        {

        }

        public Task<string> GetDefaultPath()
        {
            return Task.Run(() =>
            {
                var environmentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                                                "Packages", "com.veltetec.HOBOconnect_9zz4h110yvjzm", "LocalState");

                if (!Directory.Exists(environmentPath))
                {
                    Directory.CreateDirectory(environmentPath);
                }
                return environmentPath;
            });
        }

        public string GetLogsPath()
        {
            // Blocks on GetDefaultPath's task to get the base folder; the ".Logs" folder itself is
            // not created here.
            return Path.Combine(GetDefaultPath().Result, ".Logs");
        }

        public string GetUserName()
        {
            return "unknown";
        }

        public bool RenameFile(string oldFileNew, string newFileName)
        {
            throw new NotImplementedException();
        }
    }
}
