/*
 * SQLite row holding one channel's alarm settings, linked to its ChannelDetailsModel through
 * ChannelDetailsId. Thresholds and enable flags are nullable, so a row can record that a limit was
 * never set, as distinct from a zero or false value.
 */
using LorraVex.Devices.Configuration;
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    public class AlarmModel : BaseEntityModel
    {
        [ForeignKey(typeof(ChannelDetailsModel))]
        public long ChannelDetailsId
        {
            get; set;
        }

        public double DurationTime
        {
            get; set;
        }

        public double? HighAlarmValue
        {
            get; set;
        }

        public double? LowAlarmValue
        {
            get; set;
        }

        public bool? HighAlarmEnabled
        {
            get; set;
        }


        public bool? LowAlarmEnabled
        {
            get; set;
        }

        public AlarmTriggerType TriggerType
        {
            get; set;
        }
    }
}
