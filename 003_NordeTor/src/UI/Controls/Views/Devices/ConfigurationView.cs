/*
 * Builds the rows of one section tile on a device configuration page from a list of item
 * dictionaries. BuildConfigurableViewForSectionAsync drops items that do not apply to the current
 * user flag, device model, channel sensors or device properties. For each remaining item it asks
 * UIFactory for a view bound to the device properties the item names. It appends that view to the
 * tile's StackLayout, with an inset separator between rows. The other helpers decide whether a
 * gateway network section is shown, map a dynamic channel's sensor name to a resource key and a
 * number, and create the styled tile, header and separator controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Graphics.Text;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using NordeTor.BL.Helpers;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;
using LorraVex.Abstractions.Utilities;
using LorraVex.Devices;
using LorraVex.Devices.Properties;

using LorraVex.Sensors;
using LorraVex.Utilities;
using static LorraVex.Devices.Properties.GatewayNetworkType;
using Microsoft.Maui.Controls.Shapes;
using Task = System.Threading.Tasks.Task;
using ResourceKeys = NordeTor.UI.Resources.AppResources;

namespace NordeTor.UI.Controls.Views.Devices;

public partial class ConfigurationView : ContentView
{
	/// <summary>
	/// Appends one view per applicable item to the tile and returns the last view it built. It
	/// returns null if every item was skipped. The caller's configurableItems list can be changed
	/// here, because the filter below removes entries from it.
	/// </summary>
	async Task<ContentView> BuildConfigurableViewForSectionAsync(List<object> configurableItems, string belongsToSection, Border currentSectionTile, StackLayout tileContent = null)
	{
		ContentView configurableItemViewCell = null;

		// Without an explicit layout, the tile's Content is cast to StackLayout, which is what
		// GetSectionTile puts there. Any other content type makes the cast throw.
		tileContent ??= (StackLayout)currentSectionTile.Content;

		// Outside the NghlUser case, the LoggingSetup section loses any item having a value equal
		// to "ConfigSendLocationDetails". The item is removed before the loop, so the last-item
		// check in SetConfigurableItemInUI sees the shortened list.
		if (!NorsaFen.IsNghlUser && belongsToSection.Equals("LoggingSetup"))
		{
			configurableItems.RemoveAll((item) =>
			{
				var dictItem = item as Dictionary<string, object>;

				// Entries that are not dictionaries give false here, so this filter keeps them.
				return dictItem?.Values.Any(value => value?.ToString() == "ConfigSendLocationDetails") ?? false;

			});
		}

		tileContent.BackgroundColor = (Color)Application.Current.Resources["ListTileBackgroundColor"];

		// Each entry is cast to a dictionary and read by the keys DisplayName, Type and
		// PropertyName. A missing key throws KeyNotFoundException.
		foreach (Dictionary<string, object> item in configurableItems)
		{
			// On an MBus logger, the MXCTD calibration row is shown only if at least one channel's
			// sensor is of type Tilt2.
			if (_connectedDevice.IsMBusLogger() && (string)item["DisplayName"] == nameof(ResourceKeys.ConfigNameMXCTDCalibration))
			{
				if (!_connectedDevice.Properties.Channels.Any(x => x.Value.SensorSpec.SensorType == SensorType.Tilt2))
				{
					continue;
				}
			}

			// For an NghlUser, the network settings row is skipped when it is a radio selection.
			// For other users, the HoboLinkIntegration row is skipped.
			if ((string)item["DisplayName"] == nameof(ResourceKeys.ConfigNameNetworkSettings) && NorsaFen.IsNghlUser && ((string)item["Type"] == NordeTor.UI.Constants.JSONKeys.TypeRadioSelection))
				continue;
			if ((string)item["Type"] == "HoboLinkIntegration" && !NorsaFen.IsNghlUser)
				continue;
			if ((string)item["DisplayName"] == nameof(ResourceKeys.TitleCalibrations))
			{
				// For these models the calibrations row needs the model's own factor property, SR
				// for 8971 and 8973 and PAR for the rest, or the Velravik constant. Other models
				// always show it.
				if (_connectedDevice.Properties.ModelNumber.Value.IsEqualsToAny((short)8970, (short)8971, (short)2502, (short)8972, (short)8973))
					if (_connectedDevice.Properties.ContainsKey(_connectedDevice.Properties.ModelNumber.Value.IsEqualsToAny((short)8971, (short)8973) ? "UserSRCalibrationFactor" : "UserPARCalibrationFactor") == false && _connectedDevice.Properties.ContainsKey("VelravikCalibrationConstant") == false)
						continue;
			}
			// Keeps only the listed property names that the view model's device has, in their
			// listed order, and resolves each one through the device indexer. Names the device
			// lacks are dropped silently, so the list can be empty.
			List<IDeviceProperty> properties = (item["PropertyName"] as List<object>).Where(property => ConfigurationViewModel.Device.Properties.ContainsKey(property.ToString())).Select(property => ConfigurationViewModel.Device[property.ToString()]).ToList();


			configurableItemViewCell = UIFactory.GetView(item, properties, IsConfigurationPage, belongsToSection);

			// If UIFactory returns no view, a red placeholder label is used instead. It holds the
			// localized display name, the first property name and "True". With no properties, the
			// middle part is empty.
			if (configurableItemViewCell == null)
			{
				var key = ResourceLoader.GetResource((string)item["DisplayName"]);
				configurableItemViewCell = new ContentView { Content = new Label { Text = key + " => " + properties?.FirstOrDefault()?.PropertyName + " " + Boolean.TrueString, BackgroundColor = Colors.Red } };
			}

			// If adding to the layout throws, the error is logged and the same add is queued on
			// the main thread. The loop does not wait for it, so that row can land after rows
			// added later.
			try
			{
				SetConfigurableItemInUI(configurableItems, tileContent, configurableItemViewCell, item);
			}
			catch
			{
				ApplicationLogger._LogError(this, $"Exception while adding configurable content in a UI. Retrying same thing in a main thread", string.Empty);
				MainThread.BeginInvokeOnMainThread(() =>
				{
					SetConfigurableItemInUI(configurableItems, tileContent, configurableItemViewCell, item);
				});
			}

			// Gives control back through YieldIfSliceElapsedAsync between items, after each row is
			// handled.
			await YieldIfSliceElapsedAsync();


		}



		// Only the last built cell is returned. Earlier rows are reachable only through
		// tileContent.
		return configurableItemViewCell;

	}

	/// <summary>
	/// Adds the row, then adds an inset separator unless the item is the list's last entry,
	/// compared by reference. If the last entry was skipped by a filter, the shown rows still end
	/// with a separator. For example, with items A, B and C where C is skipped, the result is A,
	/// separator, B, separator.
	/// </summary>
	void SetConfigurableItemInUI(List<object> configurableItems, StackLayout tileContent, ContentView configurableItemViewCell, Dictionary<string, object> item)
	{
		tileContent.Children.Add(configurableItemViewCell);
		if (item != configurableItems.Last()) tileContent.Children.Add(GetHorizontalSeparator(false));
	}

	/// <summary>
	/// Delegates header text to AppUtilities using the section key and item.
	/// </summary>
	string GetTileHeaderText(string key, Dictionary<string, object> item) => AppUtilities.GetSectionHeaderTextFromKey(key, item);

	// This method is used to check to show or not show wifi/ethernet configurable sections

	bool IsGatewaySectionVisible(GatewayNetworkType gatewayNetworkType, string key)
	{
		// A gateway set to Wi-Fi hides the Ethernet section, and one set to Ethernet hides the
		// Wi-Fi section. Every other key or network type stays visible.
		if (gatewayNetworkType is GatewayNetworkType.WIFI && key == "EthernetSetting") { return false; }
		if (gatewayNetworkType is GatewayNetworkType.Ethernet && key == "WifiSetting") { return false; }
		return true;
	}

	(string, string) GetDisplayValuesForDynamicChannel(string sensorName)
	{
		// Returns a resource key name and a numeric string for a sensor name. ConductivitySensor51
		// and ElectricalConductivitySensor share one key. Any unlisted name yields an empty key
		// and "0".
		return sensorName switch
		{
			"TempSensor22_32bit" or "TempSensor23_16"             => (nameof(ResourceKeys.ConfigNameTemperatureSensorAlarmSettings), "35"),
			"AbsolutePressureSensor2B_32bit"                      => (nameof(ResourceKeys.ConfigOptionAbsolutePressureSensor), "75"),
			"ConductivitySensor51"                                => (nameof(ResourceKeys.ConfigNameElectricalConductivityAlarmSettings), "35"),
			"ElectricalConductivitySensor"                        => (nameof(ResourceKeys.ConfigNameElectricalConductivityAlarmSettings), "35"),
			"SpecificConductivitySensor"                          => (nameof(ResourceKeys.ConfigNameSpecificConductivityAlarmSettings), "35"),
			"WaterDepthSensor2E"                                  => (nameof(ResourceKeys.LabelWaterLevel), "5"),
			"PracticalSalinitySensor"                             => (nameof(ResourceKeys.ConfigNamePracticalSalinityAlarmSettings), "15"),
			"TotalDissolvableSolidsSensor"                        => (nameof(ResourceKeys.ConfigNameTotalDissolvableSolidsAlarmSettings), "35"),
			"DifferentialPressureSensor2A"                        => (nameof(ResourceKeys.ConfigOptionDifferentialPressureSensor), "75"),
			"BarometricPressureSensor2C_32bit"                    => (nameof(ResourceKeys.ConfigOptionBarometricPressureSensor), "75"),
			"DissolvedOxygenSensor"                               => (nameof(ResourceKeys.ConfigOptionDissolvedOxygenSensor), "35"),
			"PercentSaturationSensor"                             => (nameof(ResourceKeys.ConfigOptionPercentSaturationSensor), "75"),
			"DOFreshwaterSensor"                                  => (nameof(ResourceKeys.ConfigOptionDOFreshwaterSensor), "35"),
			"RHSensor42"                                          => (nameof(ResourceKeys.ConfigNameRHSensorAlarmSettings), "35"),
			"PARSensorSpec"                                       => (nameof(ResourceKeys.ConfigOptionPARSensor), "35"),
			"SolarRadiationSensorSpec"                            => (nameof(ResourceKeys.ConfigOptionSolarRadiation), "35"),
			"AccumulatedPARSensorSpec"                            => (nameof(ResourceKeys.ConfigOptionAccumulatedPARSensor), "35"),
			"VaporPressureDeficitSensorSpec"                      => (nameof(ResourceKeys.ConfigOptionVaporPressureDeficitSensor), "35"),
			"DLISensorSpec"                                       => (nameof(ResourceKeys.ConfigOptionDLISensor), "35"),
			"DewPointSensor60"                                    => (nameof(ResourceKeys.ConfigOptionDewPointSensor), "35"),
			"AccumulatedSRSensorSpec"                             => (nameof(ResourceKeys.ConfigOptionAccumulatedSRSensor), "35"),
			"DailySolarIntegralSensorSpec"                        => (nameof(ResourceKeys.ConfigOptionDailySolarIntegralSensor), "35"),
			"UnderwaterPARSensorSpec"                             => (nameof(ResourceKeys.ConfigOptionUnderwaterPARSensor), "35"),
			"UnderwaterDLISensorSpec"                             => (nameof(ResourceKeys.ConfigOptionUnderwaterDLISensor), "35"),
			"UnderwaterAccumulatedPARSensorSpec"                  => (nameof(ResourceKeys.ConfigOptionUnderwaterAccumulatedPARSensor), "35"),
			"UnderwaterTiltSensorSpec"                            => (nameof(ResourceKeys.ConfigOptionUnderwaterTiltSensor), "35"),
			"UnderwaterTiltDirectionSensorSpec"                   => (nameof(ResourceKeys.ConfigOptionUnderwaterTiltDirectionSensor), "35"),
			"InAirPARSensorSpec"                                  => (nameof(ResourceKeys.ConfigOptionInAirPARSensor), "35"),
			"ApperentDielectricPermittivitySensor56"              => (nameof(ResourceKeys.ConfigNameDielectricPermittivitySensorAlarmSettings), "35"),
			"SoilTemperatureSensorSpec"                           => (nameof(ResourceKeys.ConfigOptionSoilTemperatureSensor), "35"),
			"VWCMineralSensorSpec"                                => (nameof(ResourceKeys.ConfigOptionVWCMineralSensor), "35"),
			"VWCSoilLessSensorSpec"                               => (nameof(ResourceKeys.ConfigOptionVWCSoillessSensor), "35"),
			_                                                     => ("", "0"),
		};
	}

	#region Style methods

	/// <summary>
	/// Creates a styled Border whose Content is a StackLayout, which is the shape
	/// BuildConfigurableViewForSectionAsync casts to when no layout is passed.
	/// </summary>
	Border GetSectionTile()
	{
		return new Border
		{
			Style = (Style)MauiUtilities.GetResource("ConfigurationContainerFrameViewStyle"), Content = new StackLayout
			{
				Style = (Style)MauiUtilities.GetResource("EndToEndStackLayoutStyle")
			}
		};
	}

	/// <summary>
	/// Bold section header label whose text comes from GetTileHeaderText.
	/// </summary>
	Label GetSectionTileHeader(string key, Dictionary<string, object> item) => new()
	{
		Style = (Style)MauiUtilities.GetResource("ConfigurationViewSectionLabels"),
		FontAttributes = FontAttributes.Bold,
		Text = GetTileHeaderText(key, item)
	};

	/// <summary>
	/// An end-to-end separator has no margin. Otherwise the margin is 10 horizontally and 2
	/// vertically, which is what the in-tile separators from SetConfigurableItemInUI get.
	/// </summary>
	BoxView GetHorizontalSeparator(bool isEndToEndSeparator) => new()
	{
		Style = (Style)MauiUtilities.GetResource("SeperatorStyle"),
		Margin = new Thickness(isEndToEndSeparator ? 0 : 10, isEndToEndSeparator ? 0 : 2)
	};

	#endregion
}
