using static Microsoft.Maui.ApplicationModel.Permissions;

namespace NordeTor.UI.Services.PermissionService;

/// <summary>
/// Contract for single and batch permission requests. RequestPermissionAsync collapses the outcome
/// to a bool, so a false does not say whether the permission was Denied, Disabled or Restricted.
/// Use CurrentPermissionStatus or the batch dictionary, keyed by permission, when the distinction
/// matters.
/// </summary>
public interface IPermissionService
{
    /// <summary>
    /// Asks for the permission
    /// </summary>
    /// <param name="appPermission"> Platform specific permission</param>
    /// <returns>True if permission is granted</returns>
    public Task<bool> RequestPermissionAsync(AppPermission appPermission);

    /// <summary>
    /// Asks for the permissions
    /// </summary>
    /// <param name="permissions"> Platform specific permissions</param>
    /// <returns>Dictionary of permissions with their state</returns>
    public Task<Dictionary<AppPermission, AppPermissionStatus>> RequestPermissionsAsync(params AppPermission[] permissions);

    /// <summary>
    /// Gets the current permission status of the given permission.
    /// </summary>
    /// <returns>AppPermissionStatus enum</returns>
    public Task<AppPermissionStatus> CurrentPermissionStatus(AppPermission appPermission);

    /// <summary>
    /// Gets if self permission request is required.
    /// </summary>
    /// <returns>True if permission request is required</returns>
    public Task<bool> ShouldShowRationale(AppPermission permission);

}
