namespace LorraVex.Enums;
/// <summary>
/// The order sets values from 0, with XLSX at 0.
/// </summary>
public enum ReportType
{
    XLSX,
    CSV,
    HOBO,
    PNG,
    // Exported data and PDF reports. No file gives their values: the next ones are assigned.
    ExportData,
    PDF,
}
