/*
 * Names each calibration kind that IDevice.GetCalibration can be asked for.
 */
namespace LorraVex.Devices.Calibration
{
	public enum CalibrationType
	{
		PHCalibration,
		RefWaterLevelCalibration,
		ConductivityCalibration,
		DOPercentSaturationCalibration,
		DOConcentrationCalibration

	}
}
