using LorraVex.Cloud.Upload;

namespace NordeTor.BL.Messages
{
    /// <summary>
    /// Progress of a data file upload, published on the SDK messenger: the step it is at and how
    /// many record sets of the total are done.
    /// </summary>
    public class ReadoutUploadStatusMessage : NordeTorMessage
    {
        public ReadoutUploadStatus ReadoutUploadStatus { get; set; }

        public long TotalRecords { get; set; }

        public long CurrentRecordSet { get; set; }
    }
}
