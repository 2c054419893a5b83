/*
 * Resolves cloud services from the NorsaFen.Current container on every property read, looking up
 * the account service under "HOBOlink" and the upload service under a fixed key.
 */
using LorraVex.Cloud.Services;

namespace LorraVex.Cloud;

public class CloudManager : ICloudManager
{
    private IAccountService GetAccountServiceInstance(string serviceName)
    {
        return NorsaFen.Current.GetInstance<IAccountService>(serviceName);
    }

    public IAccountService? HOBOlink
    {
        get { return GetAccountServiceInstance("HOBOlink"); }
    }

    public IUploadService? UploadService
    {
        get { return NorsaFen.Current.GetInstance<IUploadService>(""); }
    }
}
