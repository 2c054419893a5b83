/*
 * Builds an RTC-cluster request with the TOPSECRET_SYNCHRONIZE subcommand. It sets no argument
 * bytes beyond the command and subcommand, and it has no response handling of its own.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands
{
	/// <summary>
	/// Command to initiate Top Secret Set time
	/// </summary>
	public class CommandPAGELOGGER : BleCommand
	{
		public CommandPAGELOGGER(ILogger logger)
		: base(logger, SensorCommandClustersIds.RTC_COMMAND, RTCSubCommands.TOPSECRET_SYNCHRONIZE)
		{
			CommandName = "CommandPAGELOGGER";
			int numberOfDataBytes = 8;
			CommandBytes = InitializeCommandBytes(numberOfDataBytes);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;
		}
	}
}
