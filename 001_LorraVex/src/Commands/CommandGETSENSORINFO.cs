/*
 * Builds the GET_SENSOR_INFO request for one sensor, addressed by its serial number, and parses
 * the device's reply. The constructor writes the command, subcommand and serial number into the
 * request bytes. ProcessCommandResults then reads the model number, the hardware and firmware
 * revisions, a PID taken from the sensor name, and a status object keyed by the reported serial
 * number. It updates these properties only when the response status is OK.
 */
using System;
using System.Linq;
using System.Text;
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Sensors;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
	/// <summary>
	/// Command to get the information of the sensor. 
	/// This command is used by the RSMs also to get the RSM information.
	/// </summary>
	public class CommandGETSENSORINFO : BleCommand
	{
		public CommandGETSENSORINFO(ILogger logger, uint sensorSerialNumber)
		: base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.GET_SENSOR_INFO)
		{
			CommandName = "CommandGETSENSORINFO";
			_dataSizeNeeded = 50;
			SerialNumber = sensorSerialNumber;
			int numberOfArguments = 6;
			CommandBytes = InitializeCommandBytes(numberOfArguments);
			CommandBytes[3] = CommandByte;
			CommandBytes[4] = SubCommandByte;

			// BitConverter emits the serial in the host's byte order, and Reverse flips it, so on
			// a little-endian host 0x00012345 goes out as 00 01 23 45 in bytes 5 to 8.
			byte[] sn = BitConverter.GetBytes(SerialNumber).Reverse().ToArray();
			Array.Copy(sn, 0, CommandBytes, 5, 4);
		}

		public override bool ProcessCommandResults(ICommandResponse commandResponse)
		{
			CommandResponse commandResultResponse = commandResponse as CommandResponse;
			if (commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK)
			{

				ModelNumber = commandResultResponse.ResponseData.ConvertBytesToInt16(4);
				HardwareRevision = commandResultResponse.ResponseData.ConvertBytesToInt16(6);
				FirmwareRevision = commandResultResponse.ResponseData.ConvertBytesToInt16(8);
				uint sensorSerialnumber = commandResultResponse.ResponseData.ConvertBytesToUInt32(10);
				// The name fills the 32 bytes from offset 14, directly after the four
				// serial-number bytes at offsets 10 to 13.
				string sensorName = commandResultResponse.ResponseData.Skip(14).Take(32).ToArray().ConvertBytesToString(Encoding.ASCII);
				if (!string.IsNullOrWhiteSpace(sensorName))
				{
					// Split on dashes into A-B-C, a name starting with MX20 yields B and any other
					// yields C. A name with too few parts leaves RemoteSensorPID unchanged, and a
					// part that is not a number makes Convert.ToInt16 throw.
					byte pidindex = (byte)(sensorName.StartsWith("MX20") ? 1 : 2);
					if (sensorName.Split('-').Length > pidindex)
					{
						RemoteSensorPID = Convert.ToInt16(sensorName.Split('-')[pidindex]);
					}
				}
				// JobId takes the serial number reported in the reply, not the SerialNumber the
				// request was built with.
				SensorStatus = new SensorOperationStatus() { JobId = sensorSerialnumber };
			}

			return commandResultResponse.CommandStatus == STATUS_CODES.STATUS_OK;
		}

		public static string ParameterInfo()
		{
			return $"sensorSerialNumber : [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt32)}]";
		}

		public short RemoteSensorPID
		{
			get;
			private set;
		}

		public uint SerialNumber
		{
			get;
			private set;
		}

		public short ModelNumber
        {
            get;
            private set;
        }
        public short HardwareRevision
        {
            get;
            private set;
        }
        public short FirmwareRevision
        {
            get;
            private set;
        }
        public ISensorOperationStatus SensorStatus
        {
            get;
            private set;
        }
    }
}
