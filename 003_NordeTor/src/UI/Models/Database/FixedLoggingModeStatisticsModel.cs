using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database
{
    /// <summary>
    /// Ties one statistics property name to a LoggingModeModel row. Several rows may share the same
    /// LoggingModeId.
    /// </summary>
    public class FixedLoggingModeStatisticsModel : BaseEntityModel
    {
        /// <summary>
        /// Fully qualified name of the property
        /// </summary>
        public string? StatisticsValueName
        {
            get; set;
        }

        /// <summary>
        /// ID of the LoggingModeModel
        /// </summary>
        [ForeignKey(typeof(LoggingModeModel))]
        public long LoggingModeId
        {
            get; set;
        }
    }


}
