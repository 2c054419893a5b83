/*
 * Delegate type for handlers that receive the source and the invalid-password-character event
 * data.
 */
namespace NordeTor.UI.EventArguments
{
    public delegate void IInvalidPasswordCharacterHandler(Object source, InvalidPasswordCharacterEventArgs e);
}
