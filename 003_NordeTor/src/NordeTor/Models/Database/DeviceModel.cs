/*
 * SQLite entity for a device by serial number, linked to its organization and data plan by foreign
 * keys; the one-to-one DataPlan cascades all operations.
 */
using SQLiteNetExtensions.Attributes;
using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Models.Database;

public class DeviceModel : BaseEntityModel
{
    public string SerialNumber { get; set; }

    [ForeignKey(typeof(DataPlanDetailModel))]
    public long DataPlanId { get; set; }

    [ForeignKey(typeof(OrganizationModel))]
    public long OrganizationId { get; set; }

    [OneToOne(CascadeOperations = CascadeOperation.All)]
    public DataPlanDetailModel DataPlan { get; set; }
}
