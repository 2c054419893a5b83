/*
 * Declares what event data accompanies an upload and the upload source type. None and HOBOconnect
 * are each 0, the default.
 */
using LorraVex.Common.Utilities;

namespace LorraVex.Cloud.Upload
{
    public enum EventDataType
    {
        None,
        EventValue,
        EventMessage,
        Both
    }

    public enum UploadType
    {
        HOBOconnect,
        MXGateway,
        Unknown
    }
}
