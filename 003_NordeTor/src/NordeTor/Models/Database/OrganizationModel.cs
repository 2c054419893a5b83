/*
 * SQLite entity for an organization, unique by Uuid, with name, gateway token, pass key and
 * purchase flag; users link through UserOrganizationModel, and devices cascade only on read and
 * insert, not update or delete.
 */
using SQLiteNetExtensions.Attributes;
using SQLite;
using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Models.Database;

public class OrganizationModel : BaseEntityModel
{
    [Unique]
    public Guid Uuid { get; set; }

    public string Name { get; set; }

    public string GatewayToken { get; set; }

    public string PassKey { get; set; }

    public bool AllowPurchaseFromHc { get; set; }

    [ManyToMany(typeof(UserOrganizationModel))]
    public List<UserModel> Users { get; set; }

    [OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
    public List<DeviceModel> Devices { get; set; }
}
