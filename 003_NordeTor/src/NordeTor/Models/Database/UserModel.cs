/*
 * SQLite entity for a user, unique by Uuid, with first and last names; its organizations link
 * through UserOrganizationModel and cascade every operation.
 */
using SQLiteNetExtensions.Attributes;
using SQLite;
using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Models.Database;

public class UserModel : BaseEntityModel
{
    [Unique]
    public Guid Uuid { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    [ManyToMany(typeof(UserOrganizationModel), CascadeOperations = CascadeOperation.All)]
    public List<OrganizationModel> Organizations { get; set; }
}
