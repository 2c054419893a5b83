using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    /// <summary>
    /// One channel of a profile, keyed to ProfileInfoModel through ProfileId, with its alarm,
    /// scaling and CO2 calibration rows attached one-to-one through SQLiteNetExtensions
    /// relationships.
    /// </summary>
    public class ChannelDetailsModel : BaseEntityModel
    {
        public int ChannelNumber
        {
            get; set;
        }


        public string ChannelName
        {
            get; set;
        }


        public bool IsLoggingEnabled
        {
            get; set;
        }

        [ForeignKey(typeof(ProfileInfoModel))]
        public long ProfileId
        {
            get; set;
        }

        public short SensorId
        {
            get; set;
        }

        /// <summary>
        /// The cascade flags cover only read and insert, so these attributes do not cascade updates
        /// or deletes of the channel to this child row. Each new instance starts with an empty
        /// child object, not null.
        /// </summary>
        [OneToOne(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
        public AlarmModel? Alarm
        {
            get; set;
        } = new AlarmModel();

        [OneToOne(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
        public ScalingInfoModel? ScalingInfo
        {
            get; set;
        } = new ScalingInfoModel();

        [OneToOne(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
        public CO2CalibrationModel? CO2Calibration
        {
            get; set;
        } = new CO2CalibrationModel();

    }
}
