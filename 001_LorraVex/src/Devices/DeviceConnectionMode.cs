/*
 * Connection mode passed to IDevice.Connect and GetBLEChacteristic to choose how to connect.
 */
namespace LorraVex.Devices
{
	public enum DeviceConnectionMode
	{
		Nordic,
		Onset
	}
}
