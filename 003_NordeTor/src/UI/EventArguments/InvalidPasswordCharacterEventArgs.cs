/*
 * Event data that carries the one password character that was rejected, in a public field.
 */
namespace NordeTor.UI.EventArguments
{
    public class InvalidPasswordCharacterEventArgs : EventArgs
    {
        public char InvalidCharacter;

        public InvalidPasswordCharacterEventArgs(char InvalidCharacter)
        {
            this.InvalidCharacter = InvalidCharacter;
        }
    }
}
