/*
 * Sends a LOWBATTCHIRP request whose bytes after the subcommand are copied unchanged from the
 * caller's array.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands
{
	/// <summary>
	/// Command to set a different Low Battery Chirp.
	/// </summary>
	public class CommandLOWBATTCHIRP : BleCommand
	{
		public CommandLOWBATTCHIRP(ILogger logger, byte[] argumentBytes)
		: base(logger, SystemClusterIds.COMMON_ID, DeviceCommandBytes.LOWBATTCHIRP)
		{
			CommandName = "CommandLOWBATTCHIRP";

			int numberOfDataBytes = 8;
			CommandBytes = InitializeCommandBytes(numberOfDataBytes);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;
			int startIndex = 5;
			int argumentByteIndex = 0;
			// Fills every slot from index 5 to the end of the command. argumentBytes therefore
			// needs at least numberOfDataBytes + _overheadLength - 5 entries, or the copy throws
			// IndexOutOfRangeException.
			while (startIndex < numberOfDataBytes + _overheadLength)
			{
				CommandBytes[startIndex] = argumentBytes[argumentByteIndex];
				startIndex++;
				argumentByteIndex++;
			}
		}

		public static string ParameterInfo()
		{
			return "argumentBytes: [Byte Stream]";
		}
	}
}
