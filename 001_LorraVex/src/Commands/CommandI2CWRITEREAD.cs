using LorraVex.Logs;

namespace LorraVex.Commands
{
    /// <summary>
    /// Asks the logger to write to and read back from the sensor on its I2C bus. The request is only
    /// the command and sub-command bytes.
    /// </summary>
    public class CommandI2CWRITEREAD : BleCommand
    {
        /// <summary>
        /// Constructor to set the command bytes.
        /// </summary>
        /// <param name="logger">Logger</param>
        public CommandI2CWRITEREAD(ILogger logger)
            : base(logger, SensorCommandClustersIds.SENSOR_COMMAND, SensorSubCommands.I2CWRITEREAD)
        {
            CommandName = nameof(CommandI2CWRITEREAD);
            CommandBytes = InitializeCommandBytes(METADATA.COMM_BYTE_SIZE_ON_TWO_BYTES);
            CommandBytes[METADATA.COMM_BYTE_INDEX_COMMAND] = CommandByte;
            CommandBytes[METADATA.COMM_BYTE_INDEX_SUBCOMMAND] = SubCommandByte;
        }
    }
}
