/*
 * SQLite entity recording one named file for a serial number, with user and organization ids and
 * an optional upload status.
 */
using NordeTor.UI.Models.Database;
using NordeTor.UI.Models;

namespace NordeTor.UI.Models.Database;

public class HoboFileInfoModel : BaseEntityModel
{
    public string SerialNumber { get; set; }

    public string FileName { get; set; }

    public Guid UserId { get; set; }

    public Guid OrganizationId { get; set; }

    public FileUploadStatus? FileUploadStatus { get; set; }
}
