using System.Collections.Generic;
using NordeTor.BL.Messages;

namespace NordeTor.UI.Services.PermissionService;

/// <summary>
/// Published after permissions were asked for, with the status of each one asked.
/// </summary>
public class PermissionStateChangedMessage : NordeTorMessage
{
    public Dictionary<AppPermission, AppPermissionStatus> PermissionResult { get; set; }
}
