/*
 * Declares the cloud calls about organisations, each returning a CloudResult task: list the user's
 * organisations, fetch one by its Guid, switch from one organisation to another, activate a device
 * data plan with a coupon code, and read the user's permissions.
 */
using LorraVex.Cloud;
using System;
using System.Threading.Tasks;

namespace LorraVex.Abstractions.Cloud
{
    public interface IOrganisationService
    {
        Task<CloudResult> GetUserOrganisations();
        Task<CloudResult> GetUserOrganisationByOrgUuid(Guid orgUuid);
        Task<CloudResult> SwitchOrganisation(Guid currentOrganization, Guid newOrganization);

        Task<CloudResult> ActivateDataPlanForDeviceUsingCouponCode(string serialNumber, string couponCode, string dataPlanType);

        /// <summary>
        /// Get user permission
        /// </summary>
        Task<CloudResult> GetUserPermissions();
    }
}
