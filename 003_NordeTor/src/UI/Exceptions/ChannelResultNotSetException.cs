/*
 * Exception that adds nothing to the base Exception except its message.
 */
namespace NordeTor.UI.Exceptions
{
    public class ChannelResultNotSetException : Exception
    {
        public ChannelResultNotSetException(string message) : base(message)
        {
        }
    }
}
