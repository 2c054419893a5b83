/*
 * Passes only when the first value exists and its text form is not blank or whitespace.
 */
namespace NordeTor.UI.Validation.Rules;

public class IsNotNullOrEmptyRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public bool Check(params T[] value)
    {
        return value[0] != null && !string.IsNullOrWhiteSpace($"{value[0]}");
    }
}
