/*
 * What the app is waiting on: nothing, Bluetooth or the internet.
 */
namespace NordeTor.BL.Messages
{
    public enum WaitingOperation
    {
        None,
        WaitingForBluetooth,
        WaitingForInternet
    }
}
