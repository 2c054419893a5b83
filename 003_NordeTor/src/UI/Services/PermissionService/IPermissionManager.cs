using static Microsoft.Maui.ApplicationModel.Permissions;

namespace NordeTor.UI.Services.PermissionService;
/// <summary>
/// Initial permission status as per OS
/// </summary>
public enum AppPermissionStatus
{
    //
    // Summary:
    //     The app does not have access to the permission and is unable to request the permission.
    Denied = 0,
    //
    // Summary:
    //     The needed service is not supported or is disabled on the device.
    Disabled = 1,
    //
    // Summary:
    //     The app currently has access to the permission.
    Granted = 2,
    //
    // Summary:
    //     The permission is denied and the OS must consent to permission.
    Restricted = 3,
    //
    // Summary:
    //     The permission is not implemented or the platform or OS is unknown.
    Unknown = 4
}

/// <summary>
/// Contract for asking the OS for a set of permissions and reading back their status as
/// AppPermissionStatus. The asking method returns no per-permission result, so callers check each
/// permission afterwards through GetAppPermissionStatus. That status read is synchronous, unlike
/// the Task-returning status call on IPermissionService, so it cannot await the OS.
/// </summary>
public interface IPermissionManager
{
    /// <summary>
    /// Required Android|IOS permissions.
    /// </summary>
    /// <param name="requiredPermissions">Permissions list to ask</param>
    /// <returns>void</returns>
    public Task AskRequiredAppPermissionsAsync(AppPermission[] requiredPermissions);

    /// <summary>
    /// Gets the app permission status.
    /// </summary>
    /// <param name="permission">Platform specific permission</param>
    /// <returns>NordeTor permission Status enum</returns>
    public AppPermissionStatus GetAppPermissionStatus(AppPermission permission);
}
