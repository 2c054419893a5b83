/*
 * Answers permission queries for this platform with fixed values instead of asking the system.
 * Location and Storage are always reported as granted. Other permissions report Unknown or false,
 * or throw NotImplementedException, depending on the method. CurrentPermissionStatus and
 * RequestPermissionAsync return completed tasks at once. RequestPermissionsAsync builds a Granted
 * entry for each permission and publishes a PermissionStateChangedMessage before returning.
 * ShouldShowRationale returns false for the two handled permissions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Microsoft.Maui.ApplicationModel;
using NordeTor.UI.Services.PermissionService;
using NordeTor.BL.Helpers;

namespace NordeTor.UI.UWP.Services
{
    public class PermissionService : IPermissionService
    {
        public Task<AppPermissionStatus> CurrentPermissionStatus(AppPermission appPermission)
        {
            // Nothing changes this value, so ToAppPermissionStatus turns it into Unknown for every
            // permission other than Location and Storage.
            var permissionStatus = PermissionStatus.Unknown;
            if (appPermission == AppPermission.Location || appPermission == AppPermission.Storage)
                return Task.FromResult(AppPermissionStatus.Granted);

            return Task.FromResult(ToAppPermissionStatus(permissionStatus));
        }
        public Task<bool> RequestPermissionAsync(AppPermission appPermission)
        {
            if (appPermission == AppPermission.Location || appPermission == AppPermission.Storage)
                return Task.FromResult(true);
            return Task.FromResult(false);
        }

        public Task<Dictionary<AppPermission, AppPermissionStatus>> RequestPermissionsAsync(AppPermission[] permissions)
        {

            var result = new Dictionary<AppPermission, AppPermissionStatus>();
            foreach (var appPermission in permissions)
            {
                // The first unsupported permission throws, which drops the Granted entries already
                // built and skips the message. An empty array gives an empty map and still
                // publishes.
                if (appPermission == AppPermission.Storage || appPermission == AppPermission.Location)
                    result.Add(appPermission, AppPermissionStatus.Granted);
                else
                    throw new NotImplementedException($"{appPermission} not implemented");
            }


            // When called from PermissionManager, this message goes out in addition to the
            // manager's own.
            GalraLio.AppMessenger.Publish(new PermissionStateChangedMessage() { PermissionResult = result });
            return Task.FromResult(result);
        }

        public Task<bool> ShouldShowRationale(AppPermission permission)
        {
            if (permission == AppPermission.Location || permission == AppPermission.Storage)
                return Task.FromResult(false);
            throw new NotImplementedException($"{permission} not implemented");
        }

        /// <summary>
        /// Maps each MAUI status to the same-named app status; any value outside the five named
        /// ones becomes Unknown.
        /// </summary>
        private AppPermissionStatus ToAppPermissionStatus(PermissionStatus permissionStatus)
        {
            switch (permissionStatus)
            {
                case PermissionStatus.Denied:
                    return AppPermissionStatus.Denied;
                case PermissionStatus.Disabled:
                    return AppPermissionStatus.Disabled;
                case PermissionStatus.Granted:
                    return AppPermissionStatus.Granted;
                case PermissionStatus.Restricted:
                    return AppPermissionStatus.Restricted;
                case PermissionStatus.Unknown:
                    return AppPermissionStatus.Unknown;
                default:
                    return AppPermissionStatus.Unknown;

            }
        }
    }

}
