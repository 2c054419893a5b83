namespace LorraVex.Devices.States;

/// <summary>
/// Provides details for the status of a job.
/// </summary>
public enum JobStatus
{
    #pragma warning disable SA1602 // Enumeration items should be documented
    Success,
    Error,
    Timeout,
    TransferFailed,
    CRCFailed,
    WriteFailed,
    /// <summary>
    /// Invalid is fixed at 0xFF, far above the sequential codes 0 to 5, so new codes can be added
    /// below it.
    /// </summary>
    Invalid = 0xFF
    #pragma warning restore SA1602 // Enumeration items should be documented
}
