/*
 * Database row for a profile's logging mode: mode, interval, and flags for the calculated
 * statistics to record.
 */
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database;

public class LoggingModeModel : BaseEntityModel
{
	/// <summary>
	/// Links the row to its profile, which loads it through its one-to-one LoggingMode property.
	/// </summary>
	[ForeignKey(typeof(ProfileInfoModel))]
	public long ProfileId { set; get; }

	public LorraVex.Devices.Configuration.LoggingMode ModeType { get; set; }

	public double TimeInterval { get; set; }

	//Enbale or disable Calculated Statistics
	public bool LogStatsAvg { get; set; }

	public bool LogStatsMax { get; set; }

	public bool LogStatsMin { get; set; }

	public bool LogStatsStdDev { get; set; }
}
