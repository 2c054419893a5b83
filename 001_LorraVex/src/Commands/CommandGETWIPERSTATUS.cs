/*
 * Requests the wiper status and unpacks a fixed reply layout into position, obstruction, test,
 * direction and low-battery values. ProcessCommandResults decides success from byte 3 of the reply
 * instead of the incoming CommandStatus. It then writes its own verdict back onto the response.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command to get the wiper status
    /// </summary>
    public class CommandGETWIPERSTATUS : BleCommand
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="logger"></param>
        public CommandGETWIPERSTATUS(ILogger logger)
            : base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.GETWIPERSTATUS)
        {
            CommandName = "CommandGETWIPERSTATUS";
            CommandBytes = InitializeCommandBytes(8);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
        }

        /// <summary>
        /// Current position of the wiper
        /// </summary>
        public ushort CurrentWiperPosition
        {
            get;
            set;
        }

        public bool IsObstructed
        {
            get;
            private set;
        }

        public bool IsTestInProgress
        {
            get;
            private set;
        }

        public bool WiperMovementDirection
        {
            get;
            set;
        }

        public bool IsLowBattery
        {
            get;
            set;
        }

        /// <summary>
        /// Process the results from the device
        /// </summary>
        /// <param name="commandResponse"></param>
        /// <returns></returns>
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            CommandResponse cmdResponse = (CommandResponse)commandResponse;
            // A zero in byte 3 means success. Any other value marks the response
            // STATUS_COMMAND_FAILED and leaves every property unchanged.
            if (cmdResponse.ResponseData[3] == 0)
            {
                // The position fills bytes 4 and 5, and bytes 6 to 9 each hold one flag. A flag is
                // true only for exactly 1, so a value such as 2 reads as false.
                CurrentWiperPosition = cmdResponse.ResponseData.ConvertBytesToUInt16(4);
                IsObstructed = cmdResponse.ResponseData[6] == 1;
                IsTestInProgress = cmdResponse.ResponseData[7] == 1;
                WiperMovementDirection = cmdResponse.ResponseData[8] == 1;
                IsLowBattery = cmdResponse.ResponseData[9] == 1;
                // This overwrites whatever status the response carried in, so callers reading
                // CommandStatus see the outcome decided from byte 3.
                cmdResponse.CommandStatus = STATUS_CODES.STATUS_OK;

                return true;
            }

            cmdResponse.CommandStatus = STATUS_CODES.STATUS_COMMAND_FAILED;
            return false;
        }
    }
}
