/*
 * Scaling settings for one channel, keyed to ChannelDetailsModel. CustomUnit starts empty rather
 * than null, and the user scaled and real high/low pairs are nullable.
 */
using SQLiteNetExtensions.Attributes;

namespace NordeTor.UI.Models.Database;

public class ScalingInfoModel : BaseEntityModel
{
	[ForeignKey(typeof(ChannelDetailsModel))]
	public long ChannelDetailsId { set; get; }

	public string CustomUnit { get; set; } = string.Empty;

	public string? SeriesName { get; set; }

	public int SensorRangeIndex { get; set; }

	public double? UserScaledHigh { get; set; }

	public double? UserScaledLow { get; set; }

	public double? UserRealHigh { get; set; }

	public double? UserRealLow { get; set; }
}
