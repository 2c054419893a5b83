/*
 * Builds a command that carries a 16-bit image CRC after its command byte and allows it a timeout
 * of 60. It counts the command as passed only when the parsed response status is STATUS_OK.
 */
using LorraVex.Common;
using LorraVex.Logs;
using LorraVex.Devices.Properties;
using LorraVex.Utilities;

namespace LorraVex.Commands;

public class CommandPDFUVERIFYPROGRAM : BleCommand
{
    public CommandPDFUVERIFYPROGRAM(ILogger logger, ushort imageCRC)
        : base(logger, 7, 0)
    {
        CommandName = nameof(CommandPDFUVERIFYPROGRAM);
        CommandTimeOut = 60;

        var aBytes = ((short)imageCRC).ConvertShortToBytes();
        CommandBytes = InitializeCommandBytes(1 + aBytes.Length, false);
        CommandBytes[0] = CommandByte;
        //reverse byte order to LittleEndian
        Array.Copy(aBytes.Reverse().ToArray(), 0, CommandBytes, 1, aBytes.Length); //LittleEndian
    }

    /// <summary>
    /// Reads the status that CommandResponse.ProcessBLEPacket sets to STATUS_OK only when the
    /// reply's first byte is 7, the same value this class passes to its base as the command byte.
    /// </summary>
    public override bool ProcessCommandResults(ICommandResponse commandResponse)
    {
        var theCommandResponse = (CommandResponse)commandResponse;
        return theCommandResponse.CommandStatus == STATUS_CODES.STATUS_OK;
    }

    public static string ParameterInfo()
    {
        return $"imageCRC: [{UtilityMethods.GetParameterTypeInfo(PropertyValueType.UInt16)}]";
    }
}
