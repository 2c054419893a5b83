using System;

namespace LorraVex.Cloud.HOBOlink;

/// <summary>
/// Holds one logged-in cloud account; which fields are filled depends on which constructor was
/// used.
/// </summary>
public class HOBOlinkAccount : IAccount
{
   
    public long UserId { get; }
    public string Username { get; }

    /// <summary>
    /// Cloud Type: like HOBOlink or Dust
    /// </summary>
    public CloudType CloudType { get; private set; }

    /// <summary>
    /// Login status
    /// </summary>
    public CloudConnectionStatus Status { get; set; }

    /// <summary>
    /// Authentication Token
    /// </summary>
    public string? AuthToken { get; private set; }

    /// <summary>
    /// Logged In user passkey
    /// </summary>
    public int PassKey { get; set; }

    /// <summary>
    /// Password
    /// </summary>
    public string? Password { get; set; }

    /// <summary>
    /// User First Name
    /// </summary>
    public string? FirstName { get; set; }

    /// <summary>
    /// User Last Name
    /// </summary>
    public string? LastName { get; set; }

    /// <summary>
    /// Selected org info
    /// </summary>
    public string? SelectedOrg { get; set; }

    /// <summary>
    /// Uin uuid
    /// </summary>
    public Guid Uuid { get; set; }

    /// <summary>
    /// UserMigrationStatus
    /// </summary>
    public string? UserMigrationStatus { get; set; }

    /// <summary>
    /// Selected Organization
    /// </summary>
    public Guid OrgUuid { get; set; }

    /// <summary>
    /// isTechSupportUser
    /// </summary>
    public bool IsTechSupportUser { get; set; }

    /// <summary>
    /// CloudAccount Constructor
    /// </summary>
    public HOBOlinkAccount(long userId, string userName, int passKey, string password, string authToken, string userMigrationStatus,
        CloudType cloudType, CloudConnectionStatus status)
    {
        // Identity by numeric UserId; in this form Uuid, OrgUuid and the name and organization
        // fields keep their defaults.
        UserId = userId;
        Username = userName;
        PassKey = passKey;
        Password = password;
        AuthToken = authToken;
        CloudType = cloudType;
        Status = status;
        UserMigrationStatus = userMigrationStatus;
    }

    /// <summary>
    /// CloudAccount Constructor
    /// </summary>
    public HOBOlinkAccount(Guid uuid, string firstName, string lastName, string selectedOrg, string authToken, Guid orgUuid, bool isTechSupportUser,
        CloudType type = CloudType.NGHLHOBOlink, CloudConnectionStatus status = CloudConnectionStatus.LoggedIn)
    {
        // Identity by Uuid; UserId, PassKey, Password and UserMigrationStatus keep their defaults,
        // and Username is taken from the first name. Without type and status it is a logged-in
        // NGHL account.
        Uuid = uuid;
        Username = firstName;
        FirstName = firstName;
        LastName = lastName;
        SelectedOrg = selectedOrg;
        AuthToken = authToken;
        CloudType = type;
        Status = status;
        OrgUuid = orgUuid;
        IsTechSupportUser = isTechSupportUser;
    }
}
