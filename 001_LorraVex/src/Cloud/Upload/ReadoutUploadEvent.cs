/*
 * Shapes event data for upload. ReadoutUploadEvent holds per-logger metadata and a list of
 * ReadoutUploadEventData entries, each with codes, an optional channel number, a value and a
 * message. Event times and configuration dates go through UtilityMethods.FormatToHOBOLinkDate, and
 * null or empty input leaves the stored value unchanged.
 */
using LorraVex.Utilities;
using System.Collections.Generic;

namespace LorraVex.Cloud.Upload
{
    public class ReadoutUploadEvent
    {
        private string _configuration_date;
        public string configuration_date
        {
            get => _configuration_date;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _configuration_date = UtilityMethods.FormatToHOBOLinkDate(value);
            }
        }

        public string logger_sn { get; set; }

        public bool must_be_current { get; set; }

        public List<ReadoutUploadEventData> event_data { get; set; }
    }

    public class ReadoutUploadEventData
    {
        private string _event_time;
        public string event_time
        {
            get => _event_time;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _event_time = UtilityMethods.FormatToHOBOLinkDate(value);
            }

        }

        public int event_code { get; set; }

        public int event_sub_code { get; set; }

        /// <summary>
        /// channel_number and event_value are nullable, so both stay null unless assigned.
        /// </summary>
        public int? channel_number { get; set; }

        public double? event_value { get; set; }

        public string event_message { get; set; }
    }
}
