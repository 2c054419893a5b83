namespace NordeTor.UI.Services.PermissionService;

/// <summary>
/// Permissions the app asks the OS for.
/// </summary>
public enum AppPermission
{
    Location,
    Storage,
    Bluetooth
}
