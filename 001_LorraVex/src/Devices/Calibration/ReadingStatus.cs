namespace LorraVex.Devices.Calibration
{
	public enum ReadingStatus
	{
		/// <summary>
		/// READING_IDLE is 0, the default value of this type.
		/// </summary>
		READING_IDLE,
		READING_STABILIZING,
		READING_VALID,
		READING_INVALID,

		/// <summary>
		///  Unstabilized Readings the first time, tells the client to show it to user, but any subsequent readings are discarded
		/// This way the user can set expections that the sensor is calibrated with one of the unstable values.
		/// </summary>
		READING_VALID_UNSTABLE,
		/// <summary>
		/// Declared after READING_VALID_UNSTABLE, so its value is 5.
		/// </summary>
		READING_CALIBRATING,

		/// <summary>
		/// Reading above or below the range the calibration point accepts. No file gives their
		/// values: the next ones are assigned.
		/// </summary>
		High,
		Low
	}
}
