/*
 * Builds MULTIRATELOGGING requests in one of four forms, chosen by the interval type written to
 * byte 5. The forms are a normal interval setting, a pause duration, a read of the general info,
 * or a read of one interval's values. Each constructor writes the command and subcommand at
 * indexes 3 and 4, then the type, then the interval number at 6 where that form uses it, followed
 * by its own payload. The enum at the end supplies the numeric type codes.
 */
using LorraVex.Common;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    /// <summary>
    /// Command to read Multi Rate Logging configuration
    /// </summary>
    public class CommandMULTIRATELOGGING : BleCommand
    {
        /// <summary>
        /// Constructor to configure Multi Rate Logging
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="intervalNumber">Configuration to read</param>
        /// <param name="noOfSamples">No of samples</param>
        /// <param name="loggingInterval">Logging interval</param>
        /// <param name="samplingInterval">Sampling interval</param>
        public CommandMULTIRATELOGGING(ILogger logger, byte intervalNumber, ushort noOfSamples, ushort loggingInterval, ushort samplingInterval)
            : base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.MULTIRATELOGGING)
        {
            CommandName = "CommandMULTIRATELOGGING";
            byte intervalType = (byte)MultiRateLoggingIntervalType.MultiRateLoggingTypeNormal;
            CommandBytes = InitializeCommandBytes(11);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = intervalType;
            CommandBytes[6] = intervalNumber;
            // The three ushort values go out high byte first. For example, 300 samples (0x012C)
            // becomes 0x01 at index 7 and 0x2C at 8. The logging and sampling intervals follow the
            // same way at 9-10 and 11-12.
            CommandBytes[7] = (byte)((noOfSamples >> 8) & 0xff);
            CommandBytes[8] = (byte)(noOfSamples & 0xff);
            CommandBytes[9] = (byte)((loggingInterval >> 8) & 0xff);
            CommandBytes[10] = (byte)(loggingInterval & 0xff);
            CommandBytes[11] = (byte)((samplingInterval >> 8) & 0xff);
            CommandBytes[12] = (byte)(samplingInterval & 0xff);
        }

        /// <summary>
        /// Method to configure Multi Rate Logging pause duration
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="intervalNumber">Configuration to read</param>
        /// <param name="pauseDuration">Pause duration</param>
        public CommandMULTIRATELOGGING(ILogger logger, byte intervalNumber, uint pauseDuration)
            : base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.MULTIRATELOGGING)
        {
            CommandName = "CommandMULTIRATELOGGING";
            byte intervalType = (byte)MultiRateLoggingIntervalType.MultiRateLoggingTypePauseDuration;
            CommandBytes = InitializeCommandBytes(8);
            CommandBytes[3] = CommandByte;
            CommandBytes[4] = SubCommandByte;
            CommandBytes[5] = intervalType;
            CommandBytes[6] = intervalNumber;
            // Only the low 24 bits of the pause are sent, high byte first. A pause of 0x01020304
            // goes out as 02 03 04, and its top byte is lost.
            CommandBytes[7] = (byte)((pauseDuration & (0x00ff0000)) >> 16);
            CommandBytes[8] = (byte)((pauseDuration & (0x0000ff00)) >> 8);
            CommandBytes[9] = (byte)((pauseDuration & (0x000000ff)) >> 0);
        }

        /// <summary>
        /// Read Multi Rate Logging configuration
        /// </summary>
        /// <param name="logger">logger</param>
        /// <param name="intervalType">Configuration to read</param>
        /// <param name="intervalNumber">interval number</param>
        public CommandMULTIRATELOGGING(ILogger logger, byte intervalType, byte intervalNumber) : base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.MULTIRATELOGGING)
        {
            CommandName = "CommandMULTIRATELOGGING";
            // The type sets the request length: info sends only the type, while values also sends
            // the interval number. Any other type leaves CommandBytes unbuilt by this constructor.
            switch (intervalType)
            {
                case (byte)MultiRateLoggingIntervalType.MultiRateLoggingTypeInfo:
                    CommandBytes = InitializeCommandBytes(4);
                    CommandBytes[3] = CommandByte;
                    CommandBytes[4] = SubCommandByte;
                    CommandBytes[5] = intervalType;
                    break;
                case (byte)MultiRateLoggingIntervalType.MultiRateLoggingTypeValues:
                    CommandBytes = InitializeCommandBytes(5);
                    CommandBytes[3] = CommandByte;
                    CommandBytes[4] = SubCommandByte;
                    CommandBytes[5] = intervalType;
                    CommandBytes[6] = intervalNumber;
                    break;
                default:
                    break;
            }
        }

    }

    /// <summary>
    /// Multi Rate Logging Interval type
    /// </summary>
    public enum MultiRateLoggingIntervalType
    {
        /// <summary>
        /// These numeric values are what the constructors write into byte 5 of the request.
        /// </summary>
        MultiRateLoggingTypeInfo = 0, MultiRateLoggingTypeNormal = 1, MultiRateLoggingTypePauseDuration = 2, MultiRateLoggingTypeValues = 3
    }
}
