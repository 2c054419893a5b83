/*
 * Carries an export's status, percentage and current-row label, and ChannelParser reuses one
 * shared instance for every progress publish.
 */
namespace LorraVex.HOBO
{
    public class ExportStatusMessage : LorraVex.Common.LorraVexMessege
    {
        public float Percentage { get; set; }
        public string CurrentChannel { get; set; }
        public int CurrentPageNumber { get; set; }

        public ExportStatus ExportStatus { get; set; }

        public ExportStatusMessage()
        {

        }
    }
}
