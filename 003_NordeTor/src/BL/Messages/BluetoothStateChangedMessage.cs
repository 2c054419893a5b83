/*
 * Reports whether Bluetooth is on; the constructor sets the flag once.
 */
namespace NordeTor.BL.Messages
{
    public class BluetoothStateChangedMessage : NordeTorMessage
    {
        public bool IsBluetoothEnabled { get; private set; }

        public BluetoothStateChangedMessage(bool isEnabled)
        {
            IsBluetoothEnabled = isEnabled;
        }
    }
}
