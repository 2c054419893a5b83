/*
 * Defines the write command for firmware-update data, which targets the radio characteristic
 * instead of the default one. Its command buffer holds only the command byte. The caller loads the
 * payload separately through SetDataBytes. Any reply counts as success.
 */
using LorraVex.Platform.BLE;
using LorraVex.Logs;

namespace LorraVex.Commands
{
    public class CommandDFUWRITE : BleCommand
    {
        public CommandDFUWRITE(ILogger logger, bool argumentsNeedsDelay = true) : base(logger, 0x03, 0x00)
        {
            // Swaps the target characteristic for the radio one.
            BLECharacteristic = LorraVex.Platform.BLE.BLECharacteristic.NORDIC_RADIO_CHARACTERISTICS_UUID;
            CommandName = "CommandDFUWRITE";
            // A one-byte buffer with the command byte at offset 0. Unlike the other commands,
            // there is no sub-command byte and no offset-3 layout.
            CommandBytes = InitializeCommandBytes(0x01);
            CommandBytes[0] = CommandByte;
            ArgumentsNeedsDelay = argumentsNeedsDelay;
        }

        public void SetDataBytes(int argumentSize, byte[] data)
        {
            // Only the first argumentSize bytes of data are sent. If data is shorter than
            // argumentSize, Array.Copy throws.
            ArgumentBytes = InitializeCommandBytes(argumentSize, false);
            Array.Copy(data, ArgumentBytes, argumentSize);
        }

        public override bool ProcessCommandResults(ICommandResponse commandResponse)
        {
            // Forces OK whatever the device returned, so this command never reports failure.
            commandResponse.CommandStatus = Common.STATUS_CODES.STATUS_OK;
            return true;
        }
    }
}
