/*
 * Builds the BLE alarm chirp command, placing caller-supplied argument bytes after command 0x03
 * and sub-command 0x12.
 */
using LorraVex.Devices.Properties;
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands;
public class CommandALARMCHIRP : BleCommand
{
    public CommandALARMCHIRP(ILogger logger, byte[] argumentBytes) : base(logger, 0x03, 0x12)
    {
        this.CommandName = "CommandALARMCHIRP";
        this.CommandBytes = InitializeCommandBytes(8, true);
        this.CommandBytes[3] = CommandByte;
        this.CommandBytes[4] = SubCommandByte;

        int i = 5;
        int j = 0;
        // Copies argumentBytes from index 0 until the end of the buffer, so it needs at least 3 +
        // _overheadLength bytes. Any extra bytes are ignored.
        while (i < 8 + _overheadLength)
        {
            this.CommandBytes[i] = argumentBytes[j];
            i++;
            j++;
        }
    }


    public static string ParameterInfo() => "argumentBytes: [" + PropertyValueType.ByteStream.GetParameterTypeInfo() + "]";
}
