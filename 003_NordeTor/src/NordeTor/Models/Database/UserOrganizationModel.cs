/*
 * Join table pairing a user key with an organization key for their many-to-many link.
 */
using SQLiteNetExtensions.Attributes;
using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Models.Database;

public class UserOrganizationModel : BaseEntityModel
{
    [ForeignKey(typeof(UserModel))]
    public long UserId { get; set; }

    [ForeignKey(typeof(OrganizationModel))]
    public long OrganizationId { get; set; }
}
