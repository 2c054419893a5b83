/*
 * Light or dark theme; Light is 0, the default value.
 */
namespace NordeTor.BL.Messages
{
    public enum Theme
    {
        Light=0,
        Dark=1
    }
}
