/*
 * Passes only when the first value's text parses as true; any other text makes bool.Parse throw.
 */
namespace NordeTor.UI.Validation.Rules;

public class IsValueTrueRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public bool Check(params T[] value)
    {
        return bool.Parse($"{value[0]}");
    }
}
