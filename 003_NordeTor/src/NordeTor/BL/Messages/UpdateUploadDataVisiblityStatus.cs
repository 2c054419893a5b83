/*
 * Carries one flag that says whether upload data is enabled.
 */
namespace NordeTor.BL.Messages
{
    public class UpdateUploadDataVisiblityStatus
    {
        public bool IsUploadDataEnabled { get; set; }

        public UpdateUploadDataVisiblityStatus(bool data)
        {
            IsUploadDataEnabled = data;
        }
    }
}
