/*
 * Message holding one flag that says whether the popup is open, set through the constructor.
 */
namespace NordeTor.BL.Messages
{
    public class DataPlanPopupOpenFromBulkConfig
    {
        public bool IsPopupOpened { get; set; }

        public DataPlanPopupOpenFromBulkConfig(bool _isPopupOpened)
        {
            IsPopupOpened = _isPopupOpened;
        }
    }
}
