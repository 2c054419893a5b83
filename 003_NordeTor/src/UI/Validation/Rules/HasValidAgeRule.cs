namespace NordeTor.UI.Validation.Rules;

/// <summary>
/// Checks a date of birth: valid when the value is a date that is not later than today.
/// </summary>
public class HasValidAgeRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public bool Check(params T[] value)
    {
        // A value that is no date at all is no valid age.
        if (value[0] is not DateTime dateOfBirth && !DateTime.TryParse($"{value[0]}", out dateOfBirth))
        {
            return false;
        }

        return dateOfBirth.Date <= DateTime.Today;
    }
}
