/*
 * Shapes one channel of readout data for upload. ReadoutUploadChannelData carries channel metadata
 * and a list of ReadoutUploadSensorData points, each a timestamp plus a double value. Both date
 * setters pass their input through UtilityMethods.FormatToHOBOLinkDate before storing it.
 */
using LorraVex.Utilities;
using System.Collections.Generic;

namespace LorraVex.Cloud.Upload
{
    public class ReadoutUploadChannelData
    {
        private string _configuration_date;
        public string configuration_date
        {
            get => _configuration_date;
            // Null or empty input is dropped and any earlier value stays in place, so the property
            // remains null until a non-empty date is set.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                _configuration_date = UtilityMethods.FormatToHOBOLinkDate(value);
            }
        }

        public int data_type_id { get; set; }

        public string logger_sn { get; set; }

        public string measurement_type { get; set; }

        public bool must_be_current { get; set; }

        public string sensor_sn { get; set; }

        public string scaled_units { get; set; }

        public List<ReadoutUploadSensorData> sensor_data { get; set; }
    }

    public class ReadoutUploadSensorData
    {
        private string _datetime;
        public string datetime
        {
            get => _datetime;
            set
            {
                if(string.IsNullOrEmpty(value))
                {
                    return;
                }

                _datetime = UtilityMethods.FormatToHOBOLinkDate(value);
            }

        }

        public double value { get; set; }
    }
}
