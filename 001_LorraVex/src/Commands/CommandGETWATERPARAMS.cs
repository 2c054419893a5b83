/*
 * Requests the water-level parameters, which take no arguments beyond the command and subcommand
 * bytes. On an OK status it reads two floats from the response: the reference level at offset 2
 * and the density at offset 6. On any other status both properties keep their previous values and
 * false is returned.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
	/// <summary>
	/// Command to get the water level parameters from the MX2001
	/// </summary>
	public class CommandGETWATERPARAMS : BleCommand
	{
		/// <summary>
		/// Reference water level.
		/// </summary>
		public float ReferenceWaterLevel
		{
			get;
			private set;
		}

		/// <summary>
		/// Water density.
		/// </summary>
		public float WaterDensity
		{
			get;
			private set;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="logger">logger</param>
		public CommandGETWATERPARAMS(ILogger logger)
		: base(logger, MetricsCommandClustersIds.METRICS_COMMAND, MetricsSubCommands.GET_WATER_PARAMS)
		{
			CommandName = "CommandGETWATERPARAMS";
			int numberOfArguments = 2;
			CommandBytes = InitializeCommandBytes(numberOfArguments);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;
		}

		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			CommandResponse commandResultResponse = (CommandResponse)(object)commandResponse;

			if (commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK)
			{
				// The raw reply is dumped as hex at verbose level before the floats are read, so a
				// wrong value can be checked against the bytes.
				_logger.Verbose($"CommandGETSENSHW.ProcessCommandResults: Data {(commandResponse as CommandResponse).ResponseData.ByteArrayToHexString()}");
				ReferenceWaterLevel = (commandResponse as CommandResponse).ResponseData.ConvertToFloat(offset: 2);
				WaterDensity = (commandResponse as CommandResponse).ResponseData.ConvertToFloat(offset: 6);
				return true;
			}

			return false;
		}
	}
}
