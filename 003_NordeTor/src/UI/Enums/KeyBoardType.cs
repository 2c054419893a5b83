/*
 * Keyboard kinds for text entry. ASCIICapable and AsciiCapable are separate members with distinct
 * values.
 */
namespace NordeTor.UI.Enums
{
    public enum KeyBoardType
    {
        Default,
        ASCIICapable,
        AsciiCapable,
        NumbersAndPunctuation,
        Url,
        NumberPad,
        PhonePad,
        NamePhonePad,
        EmailAddress,
        DecimalPad,
        Twitter,
        WebSearch
    }
}
