/*
 * Water level calibration stages, with cancelled, completed and error as end states.
 */
namespace LorraVex.Devices.Calibration.WaterDepth
{
	public enum WaterLevelCalibrationStatus
	{
		STARTED,
		SETTING_REF_WATER_LEVEL,
		BUILDING_HEADER,
		CLEARING_HEADER,
		WRITING_HEADER,
		CANCELLED,
		COMPLETED,
		ERROR
	}
}
