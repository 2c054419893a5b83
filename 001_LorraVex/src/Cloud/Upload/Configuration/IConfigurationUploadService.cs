/*
 * Declares configuration upload and device registration, with the account service passed in on
 * each call. UploadConfiguration returns a bare Task, so it reports no CloudResult.
 */
using System.Threading.Tasks;
using LorraVex.Cloud.Services;

namespace LorraVex.Cloud.Upload.Configuration
{
    public interface IConfigurationUploadService
    {
        Task UploadConfiguration(ConfigurationPostRequest configuration, string modelNumber, IAccountService accountService);
        Task< CloudResult > RegisterDevice(string serialNumber, string modelNumber, string firmwareVersion, IAccountService accountService);
    }
}
