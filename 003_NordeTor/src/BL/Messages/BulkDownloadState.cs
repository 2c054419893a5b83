/*
 * Phases of a bulk download run, from None to Complete or Canceled.
 */
namespace NordeTor.BL.Messages
{
    public enum BulkDownloadState
    {
        None,
        Start,
        InProcess,
        Complete,
        Canceled
    }
}
