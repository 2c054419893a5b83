/*
 * Sends the same 2/3 command bytes as CommandEVENTST but expects a 64-byte reply. It reads four
 * 16-bit values from the reply: the status bits and their subcodes, and the fire bits and their
 * subcodes. The class has no access modifier, so it is internal to its assembly.
 */
using LorraVex.Logs;
using LorraVex.Utilities;

namespace LorraVex.Commands.USBCommands
{
    /// <summary>
    /// This is an extended version of the CommandEVENTST, it returns the FireBitsSubCodes and 
    /// StatusBitsSubCodes so to identify root cause of the rollover error/recorder error.
    /// </summary>
    class CommandEVENTST64 : UsbCommand
    {
        public short StatBits { get; private set; }
        public short StatBitsSubCodes { get; private set; }
        public short FireBits { get; private set; }
        public short FireBitsSubCodes { get; private set; }

        public CommandEVENTST64(ILogger logger) : base(logger, 2, 3)
        {
            this.CommandName = "CommandEVENTST64";
            this._dataSizeNeeded = 64;
            this.CommandBytes = InitializeCommandBytes(8);
            CommandBytes[0] = CommandByte;
            CommandBytes[1] = this.SubCommandByte;

        }
        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // Values come from offsets 2, 4, 10 and 12, in the byte order ConvertToInteger uses.
            // The status is not checked, and the result is always true.
            this.StatBits = (short)UtilityMethods.ConvertToInteger(((CommandResponse)commandResponse).ResponseData, 2, 2);
            this.StatBitsSubCodes = (short)UtilityMethods.ConvertToInteger(((CommandResponse)commandResponse).ResponseData, 4, 2);
            this.FireBits = (short)UtilityMethods.ConvertToInteger(((CommandResponse)commandResponse).ResponseData, 10, 2);
            this.FireBitsSubCodes = (short)UtilityMethods.ConvertToInteger(((CommandResponse)commandResponse).ResponseData, 12, 2);
            return true;
        }
    }
}
