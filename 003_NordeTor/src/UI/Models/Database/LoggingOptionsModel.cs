/*
 * Database row for a profile's start and stop options and its button behaviour.
 */
using LorraVex.Devices.Configuration;
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database;

public class LoggingOptionsModel : BaseEntityModel
{
	public StartType StartTypeValue { get; set; }

	public Enums.LoggingOptionType LoggingOptionType { get; set; }

	/// <summary>
	/// The start date and the delay are nullable, so a row can leave either one unset.
	/// </summary>
	public DateTime? OnDateTime { get; set; }

	public double? AfterDelay { get; set; }

	public TimeStopType StopOnTimeValue { get; set; }

	public MemoryStopType StopOnMemoryValue { get; set; }

	public bool PauseOnButtonPush { get; set; }

	public bool AllowButtonRestart { get; set; }

	/// <summary>
	/// Links the row to its owning profile, which reads and inserts it through LoggingOptions.
	/// </summary>
	[ForeignKey(typeof(ProfileInfoModel))]
	public long ProfileId { set; get; }
}
