/*
 * Supplies application settings: folder, application and database names, the version, the mock
 * device count and the required SDK mode. It also provides the list of supported devices and
 * about-page links keyed by string.
 */
namespace LorraVex.Common
{
    using System.Collections.Generic;
    public interface INordeTorService
    {
        string RootFolderName { get; }

        string ApplicationName { get; }

        string LogFolderName { get; }

        string AppVersion { get; }

        string LocalDatabaseName { get; }

        int NumberOfMockDevices { get; }

        SDKMode RequiredSdkMode { get; }
        IEnumerable<string> GetSupportedDevices();

        Dictionary<string, string> GetAboutPageUrls();
    }
}
