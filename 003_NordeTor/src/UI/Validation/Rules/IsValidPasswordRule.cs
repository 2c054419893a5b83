/*
 * Checks the first value's text against RegexPassword, treating a null value or empty text as
 * valid.
 */
using System.Text.RegularExpressions;

namespace NordeTor.UI.Validation.Rules;

public class IsValidPasswordRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    /// <summary>
    /// The lookaheads demand one lowercase letter, one uppercase letter and one listed symbol;
    /// length is not checked.
    /// </summary>
    public Regex RegexPassword { get; set; } = new(@"^(?=.*[a-z])(?=.*[A-Z])(?=.*[@%$#?!&+^]).*$");

    public bool Check(params T[] value)
    {
        if (value[0] == null || string.IsNullOrEmpty(value[0]?.ToString()))
        {
            return true;
        }

        return RegexPassword.IsMatch($"{value[0]}");
    }
}
