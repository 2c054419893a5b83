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
}
