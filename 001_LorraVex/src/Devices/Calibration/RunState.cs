namespace LorraVex.Devices.Calibration
{
	public enum RunState
	{
		/// <summary>
		/// RUN_STOPPED is 0, the default value of this type.
		/// </summary>
		RUN_STOPPED,
		RUN_RUNNING,
		/// <summary>
		/// The run has stopped with its calibration points recorded. No file gives its value: the
		/// next one is assigned.
		/// </summary>
		CalPointsRecorded
	}
}
