/*
 * SQLite row for a saved device profile, holding display, alarm, upload and soil settings. Its
 * logging options, logging mode, intervals and channels are child records. SQLiteNetExtensions
 * reads and inserts them together with the profile. No cascade is declared for update or delete.
 */
using LorraVex.Devices;
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database;

public class ProfileInfoModel : BaseEntityModel
{
	public string ProfileName { get; set; } = string.Empty;

	/// <summary>
	/// The update flag and location capture default to true for new profiles.
	/// </summary>
	public bool IsUpdateProfile { get; set; } = true;

	public bool CaptureLocationData { get; set; } = true;

	public short ModelNumber { get; set; }

	public bool IsShowLCD { get; set; }

	public bool IsShowLED { get; set; }

	public SoilType SoilType { get; set; }

	/// <summary>
	/// Nullable, so a stored profile can record "not set" as distinct from false.
	/// </summary>
	public bool? IsBluetoothAlwaysOn { get; set; }

	public bool? IsWaterDetectBleOn { get; set; }

	public bool IsPercentFieldCapacityEnabled { get; set; }

	public double? FieldCapacityValue { get; set; }

	public bool IsAudibleAlarmOn { get; set; }

	public Enums.VisualAlarmsUntilType VisualAlarmsUntilType { get; set; }

	public Enums.UploadOptionType UploadOptionType { get; set; }

	[OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
	public List<LoggingOptionsModel> LoggingOptions { get; set; } = new List<LoggingOptionsModel>();

	/// <summary>
	/// Starts as a new instance, so a new profile never has a null logging mode.
	/// </summary>
	[OneToOne(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
	public LoggingModeModel LoggingMode { get; set; } = new LoggingModeModel();

	[OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
	public List<LoggingIntervalModel> LoggingIntervals { get; set; } = new List<LoggingIntervalModel>();

	[OneToMany(CascadeOperations = CascadeOperation.CascadeRead | CascadeOperation.CascadeInsert)]
	public List<ChannelDetailsModel> Channels { get; set; } = new List<ChannelDetailsModel>();
}
