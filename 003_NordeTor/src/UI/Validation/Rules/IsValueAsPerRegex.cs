/*
 * Matches the first value's untrimmed text against the replaceable RegexText; null or empty text
 * passes.
 */
using System.Text.RegularExpressions;

namespace NordeTor.UI.Validation.Rules;

public class IsValueAsPerRegex<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public Regex RegexText { get; set; } = new(@"^[a-zA-Z]+$");

    public bool Check(params T[] value)
    {
        if (value[0] == null || string.IsNullOrEmpty(value[0]?.ToString()))
        {
            return true;
        }

        // No trim here, so " Ana " fails the default pattern.
        return RegexText.IsMatch($"{value[0]}");
    }
}
