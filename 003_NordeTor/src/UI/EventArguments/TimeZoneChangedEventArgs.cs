/*
 * Immutable event data that carries readings grouped by string key, together with the source and
 * target time zone IDs. The dictionary is stored as a reference, not copied, so the code that
 * raises the event and its handlers share the same readings.
 */
using LorraVex.HOBO;

namespace NordeTor.UI.EventArguments
{
    public class TimeZoneChangedEventArgs : EventArgs
    {
        public Dictionary<string, IList<DataReading>> Points { get; }
        
        public string SourceTimeZoneId { get; }
        
        public string TargetTimeZoneId { get; }

        public TimeZoneChangedEventArgs(
            Dictionary<string, IList<DataReading>> points,
            string sourceTimeZoneId,
            string targetTimeZoneId)
        {
            this.Points = points;
            this.SourceTimeZoneId=sourceTimeZoneId;
            this.TargetTimeZoneId = targetTimeZoneId;
        }
    }
}
