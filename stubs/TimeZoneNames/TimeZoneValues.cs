// Stand-in for the TimeZoneNames library (not served by any registry here), written from its
// callers: the time zone services read Standard and Daylight of the values that TZNames returns.
namespace TimeZoneNames
{
    /// <summary>
    /// The generic, standard and daylight forms of a time zone's name or abbreviation.
    /// </summary>
    public class TimeZoneValues
    {
        public string Generic { get; set; }

        public string Standard { get; set; }

        public string Daylight { get; set; }
    }
}
