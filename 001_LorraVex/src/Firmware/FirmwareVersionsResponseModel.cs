/*
 * Describes a JSON firmware-version response for Newtonsoft.Json to fill: a product code plus two
 * groupings, by component type and by module code, each holding arrays of the same version-entry
 * type.
 */
using Newtonsoft.Json;


namespace LorraVex.Firmware
{
	public class FirmwareVersionsResponseModel
	{
		[JsonProperty("product_code")]
		public string ProductCode { get; set; }

		[JsonProperty("component_type_list")]
		public ComponentTypeList[] ComponentTypeList { get; set; }

		/// <summary>
		/// Holds entries of the same shape as the component-type grouping, keyed by module code
		/// instead.
		/// </summary>
		[JsonProperty("module_code_list")]
		public ModuleCodeList[] ModuleCodeList { get; set; }
	}

	public class ComponentTypeList
	{
		[JsonProperty("component_type")]
		public string ComponentType { get; set; }

		[JsonProperty("versions_list")]
		public VersionsList[] VersionsList { get; set; }
	}

	public class ModuleCodeList
	{
		[JsonProperty("module_code")]
		public string ModuleCode { get; set; }

		[JsonProperty("versions_list")]
		public VersionsList[] VersionsList { get; set; }
	}

	public class VersionsList
	{
		[JsonProperty("uuid")]
		public string Uuid { get; set; }

		[JsonProperty("product_code")]
		public string ProductCode { get; set; }

		[JsonProperty("component_type")]
		public string ComponentType { get; set; }

		[JsonProperty("firmware_version")]
		public string FirmwareVersion { get; set; }

		[JsonProperty("features")]
		public string Features { get; set; }

		/// <summary>
		/// A missing key leaves these flags false, the bool default.
		/// </summary>
		[JsonProperty("is_latest_version")]
		public bool IsLatestVersion { get; set; }

		[JsonProperty("internal_release")]
		public bool InternalRelease { get; set; }

		/// <summary>
		/// Kept as the raw JSON string; nothing here parses it into a date.
		/// </summary>
		[JsonProperty("firmware_release_date")]
		public string FirmwareReleaseDate { get; set; }
	}
}
