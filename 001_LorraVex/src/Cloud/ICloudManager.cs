/*
 * Groups the HOBOlink account service and the upload service behind one entry point.
 */
using LorraVex.Cloud.Services;

namespace LorraVex.Cloud
{
    public interface ICloudManager
    {
        IAccountService HOBOlink { get; }

        IUploadService UploadService { get; }
    }
}
