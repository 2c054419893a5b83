namespace NordeTor.UI.Validation.Rules;

/// <summary>
/// Has no Check member of its own here.
/// </summary>
public class HasValidAgeRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;
}
