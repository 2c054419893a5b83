/*
 * SQLite entity for a data plan: its identifier, renewal and product fields, sensor and interval
 * limits, start and end stored as long values, a status string, and a DeviceId foreign key
 * pointing to DeviceModel.
 */
using SQLiteNetExtensions.Attributes;
using NordeTor.UI.Models.Database;

namespace NordeTor.UI.Models.Database;

public class DataPlanDetailModel : BaseEntityModel
{
    public Guid Uuid { get; set; }

    public bool IsRenewalPaid { get; set; }

    public string ProductCode { get; set; }

    public long MaxNumberOfSensors { get; set; }

    public long FastestLoggingIntervalInMinutes { get; set; }

    public long PlanStartDate { get; set; }

    public long PlanEndDate { get; set; }

    public string Status { get; set; }

    [ForeignKey(typeof(DeviceModel))]
    public long DeviceId { get; set; }
}
