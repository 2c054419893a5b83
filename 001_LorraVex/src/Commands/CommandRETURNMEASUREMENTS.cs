using LorraVex.Common;
using LorraVex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorraVex.Commands
{
    /// <summary>
    /// Reads the current value of one channel on the logger named by serialNumber and stores it in
    /// Measurement.
    /// </summary>
    public class CommandRETURNMEASUREMENTS : BleCommand
    {
        public double Measurement { get; set; }

        public CommandRETURNMEASUREMENTS(Logs.ILogger logger, string serialNumber, short channelNum) :
                      base(logger, 0x90, 0x02)
        {
            CommandName = "CommandRETURNMEASUREMENTS";
            _dataSizeNeeded = 14;

            // The serial number goes out as ASCII, one byte per character, followed by the two
            // channel-number bytes.
            List<byte> argsList = Encoding.ASCII.GetBytes(serialNumber).ToList();

            byte[] channelNumBytes = UtilityMethods.ConvertShortToBytes(channelNum);
            argsList.Add(channelNumBytes[0]);
            argsList.Add(channelNumBytes[1]);

            // The length byte leaves out the two channel bytes. An 8-character serial gives 10
            // argument bytes and a length of 8.
            byte argLength = (byte)(argsList.Count - 2);

            // The size covers the four bytes written at indices 3 to 6 plus the arguments copied
            // from index 7.
            CommandBytes = InitializeCommandBytes(argsList.Count + 4, true);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;

            CommandBytes[5] = 0x00;
            CommandBytes[6] = argLength;

            Array.Copy(argsList.ToArray(), 0, CommandBytes, 7, argsList.Count);
        }

        #region BleCommand implementations

        //**** Response Buffer ***********************************************************************

        //  byte    - Response:
        //     	[0] - payload number(0 - 2
        //     	[1 - 2] - CommandCode
        //      [3] - status
        //      [4 - 7] - Status specific data
        //       0 - Status OK
        //       	[4] - measurement data type(see MeasurementDataType)
        //       	[5 - 8] - measurement data
        //  	[9 -12] - time(measurement sample time)
        //      1 - Status Out of range
        //       	[4 - 7] - Max measurement type
        //       	[8 - 11] - Max measurement data
        //       	[12 - 15] - Min measurement type
        //       	[16 - 19] - Min measurement data
        //      2 - Status Error(unknown error)
        //      3 - Status Sensor Malfunction
        //      4 - Status Invalid Data
        //      5 - Status Not supported
        //      6 - Status Not Available
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse response = (CommandResponse)commandResponse;
            // Both the transport status and the device status byte at [3] must indicate success.
            // Any other device status fails the command.
            if (response.CommandStatus == STATUS_CODES.STATUS_OK && response.ResponseData[3] == 0x00)
            {
                byte[] tempBytes = new Byte[4];
                // The four bytes starting at offset 4 are decoded as the float value.
                System.Array.ConstrainedCopy(response.ResponseData, 4, tempBytes, 0, tempBytes.Length);

                //Check to see if we have to flip the bytes.
                if (BitConverter.IsLittleEndian)
                {
                    // The value arrives most significant byte first. It is reversed on
                    // little-endian hosts so that BitConverter reads it correctly.
                    Array.Reverse(tempBytes);
                }

                Measurement = BitConverter.ToSingle(tempBytes, 0);

                return true;
            }

            // On failure, Measurement keeps whatever value it held before.
            response.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            return false;
        }

        public static string ParameterInfo()
        {
            return $"serialNumber: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.String)}]\n" +
                $" channelNum: [{UtilityMethods.GetParameterTypeInfo(Devices.Properties.PropertyValueType.UInt16)}]";
        }
        #endregion
    }
}
