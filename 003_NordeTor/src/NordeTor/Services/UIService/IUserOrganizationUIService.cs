using NordeTor.UI.Models.Options;
using LorraVex.Devices;

namespace NordeTor.UI.Services.UIService
{
    /// <summary>
    /// UI actions for user organizations.
    /// </summary>
    public interface IUserOrganizationUIService
    {
        /// <summary>
        /// Displays the organiztion popup
        /// </summary>
        /// <returns></returns>
        public Task ShowOrganizationPopup();
        /// <summary>
        /// Switchs the logger organization
        /// </summary>
        /// <param name="selectedOrg"></param>
        /// <returns></returns>
        public Task SwitchOrganization(IOptionItem selectedOrg);

        /// <summary>
        /// Activates a data plan for the device with a coupon code; the flag marks calls from bulk
        /// configuration.
        /// </summary>
        public Task ActivateDataPlanForDevice(IDevice device, string couponCode, String dataPlanType, bool isFromBulkConfig = false);

        /// <summary>
        /// Returns the permissions the current user holds.
        /// </summary>
        public Task<string[]> GetUserPermissions();
    }
}
