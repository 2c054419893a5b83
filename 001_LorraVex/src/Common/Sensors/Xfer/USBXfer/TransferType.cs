namespace LorraVex.Common.Sensors.Xfer.USBXfer
{
	public enum TransferType
	{
		/// <summary>
		/// Unknown is last, so adding a kind after it gives the new kind a higher value than
		/// Unknown.
		/// </summary>
		Pulse,
		AmpHours,
		RealEnergy,
		ReactiveEnergy,
		Gallon,
		Energy,
		AverageEnergy,
		Cost,
		PulseScaling,
		Unknown,
		// Analog input scaled to energy. No file gives its value: the next one is assigned.
		Analog
	}
}
