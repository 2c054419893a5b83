using System.Collections.Generic;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
	/// <summary>
	/// Command to get the list of sensors connected to the device.
	/// </summary>
	public class CommandGETSENSORLIST : BleCommand
	{
		/// <summary>
		/// Serial numbers of the connected sensors.
		/// </summary>
		public List<uint> SensorSerialNumbers
		{
			get;
			private set;
		}

		public CommandGETSENSORLIST(ILogger logger)
		: base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.GET_SENSOR_LIST)
		{
			SensorSerialNumbers = new List<uint>();
			CommandName = "CommandGETSENSORLIST";
			_dataSizeNeeded = 60;
			int numberOfArguments = 2;
			CommandBytes = InitializeCommandBytes(numberOfArguments);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;
		}

		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			CommandResponse commandResultResponse = commandResponse as CommandResponse;
			if (commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK)
			{
				// The count is a single byte, so at most 255 serial numbers can be listed; each
				// takes 4 bytes after it.
				int numSensors = (int)commandResultResponse.ResponseData[4];				
				int index = 5; // Skip the command result and the number of sensors reply
				// Serial numbers are appended to the list without clearing it, so processing a
				// second response adds to the first.
				for (int i = 0; i < numSensors; i++)
				{
					uint result = commandResultResponse.ResponseData.ConvertBytesToUInt32(index);
					SensorSerialNumbers.Add(result);
					index += 4;
				}
			}
			return commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK;
		}
	}
}
