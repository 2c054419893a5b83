namespace NordeTor.UI.Models.Database;

/// <summary>
/// Queued analytics event; not derived from BaseEntityModel, so it carries its own integer Id.
/// </summary>
public class MixpanelEventModel
{
	public int Id { get; set; }

	public string EventName { get; set; } = string.Empty;
	public string UserId { get; set; } = string.Empty;
	/// <summary>
	/// Stored as a raw number so the row stays a plain column type.
	/// </summary>
	public long Timestamp { get; set; }

	/// <summary>
	/// JSON string containing additional properties for the event
	/// </summary>
	public string PropertiesJson { get; set; } = string.Empty;
}
