/*
 * One logging interval row of a profile, keyed by ProfileId. It holds the interval length and
 * type, the sample count, a SequenceId and an optional multi-rate logging type.
 */
using LorraVex.Devices.Properties;
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    public class LoggingIntervalModel : BaseEntityModel
    {
        [ForeignKey(typeof(ProfileInfoModel))]
        public long ProfileId { get; set; }
        public double LoggingInterval { get; set; }
        public int SequenceId { get; set; }
        public Enums.LoggingIntervalType LoggingIntervalType { get; set; }

        public MBUSMultiRateLoggingType? MultiRateLoggingType { get; set; }

        public int NumberOfSamples { get; set; }
    }
}
