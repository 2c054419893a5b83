/*
 * Groups a USB logger's device status, its STATUS command and per-sensor-type details, which are
 * held as untyped objects.
 */
using LorraVex.Commands.USBCommands;
using LorraVex.Devices.States;
using LorraVex.Sensors;
using System.Collections.Generic;

namespace LorraVex.Common.Models;

public class USBLoggerInfo
{
	public Dictionary<SensorType, object> SensorDetails { get; set; }

	public DeviceStatus DeviceStatus { get; set; }

	public CommandSTATUS StatusCommand { get; set; }
}
