/*
 * Checks the first value's trimmed text against the replaceable RegexText; a null value or empty
 * text counts as valid.
 */
using System.Text.RegularExpressions;

namespace NordeTor.UI.Validation.Rules;

public class IsOnlyTextRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public Regex RegexText { get; set; } = new(@"^[a-zA-Z]+$");

    public bool Check(params T[] value)
    {
        if (value[0] == null || string.IsNullOrEmpty(value[0].ToString()))
        {
            return true;
        }

        // Trimming lets " Ana " pass the default pattern of ASCII letters only.
        return RegexText.IsMatch($"{value[0]}".Trim());
    }
}
