/*
 * Holds one color as JSON-mapped alpha, red, green and blue channels plus hue, saturation and
 * luminosity, and a default flag; each property maps to the JSON key of its own name.
 */
using Newtonsoft.Json;

namespace NordeTor.UI.ViewModels.Dashboard
{
	public class CustomColor
	{
		[JsonProperty("IsDefault")]
		public bool IsDefault { get; set; }

		[JsonProperty("A")]
		public long A { get; set; }

		[JsonProperty("R")]
		public long R { get; set; }

		[JsonProperty("G")]
		public long G { get; set; }

		[JsonProperty("B")]
		public long B { get; set; }

		[JsonProperty("Hue")]
		public long Hue { get; set; }

		[JsonProperty("Saturation")]
		public long Saturation { get; set; }

		[JsonProperty("Luminosity")]
		public long Luminosity { get; set; }
    }
}
