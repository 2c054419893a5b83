/*
 * Declares the cloud upload contract for logger readout data.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LorraVex.Common.Utilities;

namespace LorraVex.Cloud
{
    [ReviewLater]
    public interface IUploadService
    {
        /// <summary>
        /// Passing true makes any call to this member a compile error rather than a warning, which
        /// leaves UploadHOBOData as the usable path.
        /// </summary>
        [System.Obsolete("This method is obolete as this is not generic enough. Use Upload method instead.", true)]
        Task<CloudResult> UploadReadoutFile(string fileName, long readoutStartTime, byte[] readOutData, string username, string password, double latitude, double longitude, CancellationToken cancellationToken);
        /// <summary>
        /// The event and trip lists are optional and default to null, so callers can omit them.
        /// They follow the cancellation token because optional parameters must come last.
        /// </summary>
        Task<CloudResult> UploadHOBOData(string fileName, byte[] readOutData, string username, string password, CancellationToken cancellationToken, List<EventInfo> eventInfoList = null, List<TripInfo> tripInfoList = null);
    }
}
