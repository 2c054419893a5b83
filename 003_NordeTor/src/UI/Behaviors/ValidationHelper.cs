using System.Text.RegularExpressions;

namespace NordeTor.UI.Behaviors;

/// <summary>
/// Text checks shared by the entry behaviors.
/// </summary>
public static class ValidationHelper
{
    /// <summary>
    /// One address: a local part, an @, and a domain with at least one dot, no spaces.
    /// </summary>
    static readonly Regex EmailAddressRegex = new(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

    /// <summary>
    /// Whether the text is an e-mail address. Null or empty text is no address.
    /// </summary>
    public static bool IsValidEmailAddress(string email)
    {
        if (string.IsNullOrEmpty(email))
            return false;

        return EmailAddressRegex.IsMatch(email);
    }

    /// <summary>
    /// Whether the text matches the pattern. With no pattern every text matches.
    /// </summary>
    public static bool IsValidRegexValue(string value, string regexString)
    {
        if (string.IsNullOrEmpty(regexString))
            return true;

        return Regex.IsMatch(value ?? string.Empty, regexString);
    }
}
