namespace LorraVex.Cloud.Upload
{
    using System;
    using System.Threading.Tasks;
    using LorraVex.Cloud.Services;

    /// <summary>
    /// Ordered roughly as upload stages occur, with RefreshingToken between them as needed.
    /// </summary>
    public enum ReadoutUploadStatus
    {
        Parsing,
        UploadingConfiguration,
        Filtering,
        Zipping,
        GeneratingRequest,
        Uploading,
        RefreshingToken,
        // Every chunk has been uploaded. No file gives its value: the next one is assigned.
        Completed
    }

    public interface IHttpUploadReadoutService
    {
        /// <summary>
        /// The tuple pairs a success flag with an integer code; compression is on by default.
        /// </summary>
        Task<Tuple<bool, int>> Upload(ReadoutUploadPostRequest request, IAccountService accountService, bool shouldCompress = true);

        Task<Tuple<bool, int, MinMaxPostResponse>> GetDateRangeForDataUpload(string configurationDate, int serialNumber, IAccountService accountService);
    }
}
