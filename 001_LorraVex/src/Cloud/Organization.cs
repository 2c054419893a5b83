using Newtonsoft.Json;

namespace LorraVex.Cloud;

/// <summary>
/// Data class to store the provisional activation process data - corsponding to the trip creation process
/// </summary>
public class TripInfo
{
	/// <summary>
	/// Each JsonProperty name is the wire name used by Newtonsoft.Json, so renaming a C# property
	/// leaves the JSON unchanged, while editing the string changes the upload format.
	/// </summary>
	[JsonProperty(PropertyName = "infoFieldId")]
	public long InfoFieldId { get; set; }

	/// <summary>
	/// Nullable, so a field that has no date serializes as null instead of zero.
	/// </summary>
	[JsonProperty(PropertyName = "date")]
	public long? Date { get; set; }

	[JsonProperty(PropertyName = "name")]
	public string? Name { get; set; }

	[JsonProperty(PropertyName = "value")]
	public string? Value { get; set; }

	[JsonProperty(PropertyName = "infoFieldNum")]
	public long InfoFieldNum { get; set; }
}

/// <summary>
///  Data class to store the provisional activation process location data 
/// </summary>
public class Location
{
	[JsonProperty(PropertyName = "latitude")]
	public double Latitude { get; set; }

	[JsonProperty(PropertyName = "longitude")]
	public double Longitude { get; set; }
}

/// <summary>
///  Data class to store the provisional activation process eventInfo data 
/// </summary>
public class EventInfo
{
	/// <summary>
	/// EventValue and EventValueString are both optional; an event may carry a number, a string,
	/// both or neither.
	/// </summary>
	[JsonProperty(PropertyName = "eventCode")]
	public uint EventCode { get; set; }

	[JsonProperty(PropertyName = "time")]
	public long EventTime { get; set; }

	[JsonProperty(PropertyName = "eventSubcode")]
	public uint EventSubcode { get; set; }

	[JsonProperty(PropertyName = "eventValue")]
	public double? EventValue { get; set; }

	[JsonProperty(PropertyName = "eventValueString")]
	public string? EventValueString { get; set; }

	/// <summary>
	/// Nullable, so events that were recorded without a position serialize as null.
	/// </summary>
	[JsonProperty(PropertyName = "location")]
	public Location? Location { get; set; }
}
