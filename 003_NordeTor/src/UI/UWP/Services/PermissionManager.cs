/*
 * Works out which required permissions to request, requests them through the injected
 * IPermissionService, and stores a status for each required permission.
 * AskRequiredAppPermissionsAsync first calls GetPermissionsNeedToAskAsync, which keeps only
 * permissions whose current status is Denied, and requests just those. It then fills in every
 * other required permission from the service's current status and stores the combined map in
 * AppPermissionStatus. GetAppPermissionStatus reads that map, so it depends on
 * AskRequiredAppPermissionsAsync having run first. After the map is set, a
 * PermissionStateChangedMessage carrying only the request result is published.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using NordeTor.UI.Services.PermissionService;
using NordeTor.BL.Helpers;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.UWP.Services
{
    public class PermissionManager : IPermissionManager
    {
        private readonly IPermissionService _permissionService;
        public PermissionManager(IPermissionService permissionService)
        {
            this._permissionService = permissionService;
        }
        /// <summary>
        /// Replaced as a whole by each AskRequiredAppPermissionsAsync call and null until the first
        /// one.
        /// </summary>
        public Dictionary<AppPermission, AppPermissionStatus> AppPermissionStatus { get; set; }

        public async Task AskRequiredAppPermissionsAsync(AppPermission[] requiredPermissions)
        {
            var permissionsToAsk = await GetPermissionsNeedToAskAsync(requiredPermissions);
            // With the PermissionService in this folder no status is ever Denied, so this list is
            // empty and the request returns an empty map.
            var permissionResult = await _permissionService.RequestPermissionsAsync(permissionsToAsk.ToArray());
            // Overriding it to false because UWP no need to request any permission
            Preferences.IsFirstLaunch = false;
            // The dictionary is replaced, not merged, so it holds the permissions required in
            // this call.
            var allStatus = new Dictionary<AppPermission, NordeTor.UI.Services.PermissionService.AppPermissionStatus>(permissionResult);
            foreach (var permission in requiredPermissions)
            {
                // Permissions left out of the request result take their current status. For
                // example, required [Location] with nothing asked gives {Location: Granted}.
                if (!allStatus.ContainsKey(permission))
                {
                    allStatus[permission] = await _permissionService.CurrentPermissionStatus(permission);
                }
            }
            AppPermissionStatus = allStatus;
            // Subscribers get only the request result, not the merged map just stored.
            GalraLio.AppMessenger.Publish(new PermissionStateChangedMessage() { PermissionResult = permissionResult });
        }

        public AppPermissionStatus GetAppPermissionStatus(AppPermission permission)
        {
            // Throws KeyNotFoundException if the permission was not required in the last request, or
            // NullReferenceException before any request.
            return this.AppPermissionStatus[permission];
        }

        /// <summary>
        /// Unknown, Restricted and Disabled statuses are not asked for; only Denied is.
        /// </summary>
        public async Task<List<AppPermission>> GetPermissionsNeedToAskAsync(AppPermission[] requiredPermissions)
        {
            var permissionsToAsk = new List<AppPermission>();
            foreach (var permission in requiredPermissions)
            {
                var status = await _permissionService.CurrentPermissionStatus(permission);
                if (status == NordeTor.UI.Services.PermissionService.AppPermissionStatus.Denied)
                {
                    permissionsToAsk.Add(permission);
                }
            }
            return permissionsToAsk;
        }
    }
}
