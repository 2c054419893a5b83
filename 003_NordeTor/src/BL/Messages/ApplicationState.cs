/*
 * App suspension states; NONE is the first member and the default value.
 */
namespace NordeTor.BL.Messages
{
    public enum ApplicationState
    {
        NONE,
        SUSPENDED,
        RESUME
    }
}
