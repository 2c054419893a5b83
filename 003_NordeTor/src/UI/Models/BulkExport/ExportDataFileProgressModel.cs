/*
 * Adds an export status, with change notification, to the shared bulk progress model.
 */
using LorraVex.HOBO;

namespace NordeTor.UI.Models.BulkExport;

public class ExportDataFileProgressModel : BulkOperationProgressModel
{
    private ExportStatus _status;
    public ExportStatus Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }
}
