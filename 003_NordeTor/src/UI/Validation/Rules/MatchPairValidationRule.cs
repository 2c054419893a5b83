namespace NordeTor.UI.Validation.Rules;

/// <summary>
/// Compares the two fields passed to the constructor; the values given to Check are never read.
/// </summary>
public class MatchPairValidationRule<T> : IValidationRule<T>
{
    private readonly ValidatableObject<T> Item1;

    private readonly ValidatableObject<T> Item2;

    /// <summary>
    /// Validation message to display for invalid password, providing user feedback.
    /// </summary>
    public string ValidationMessage { get; set; } = string.Empty;
    
    /// <summary>
    /// Constructor that takes two password fields to validate.
    /// </summary>
    /// <param name="item1">The new password field to validate.</param>
    /// <param name="item2">The confirmed password field to validate.</param>
    public MatchPairValidationRule(ValidatableObject<T> item1, ValidatableObject<T> item2)
    {
        Item1 = item1;
        Item2 = item2;
    }

    /// <summary>
    /// Checks if the passwords match (Item1.Value == Item2.Value) when both fields are set and valid.
    /// Returns true if a field or its value is missing, or if either field is invalid; otherwise returns whether the values are equal.
    /// </summary>
    /// <param name="value">The values to validate (not used in this rule).</param>
    /// <returns>False only if both fields are valid and their values differ; otherwise, true.</returns>
    public bool Check(params T[] value)
    {
        // The constructor accepts nulls, so a missing field makes the rule pass.
        if (Item1 == null || Item2 == null)
        {
            return true;
        }

        // An unset value on either side also passes, leaving emptiness to the fields' own rules.
        if (Item1.Value == null || Item2.Value == null)
        {
            return true;
        }

        // The comparison only runs when both fields are currently valid; a failing field makes
        // this rule pass.
        if (Item1.IsValid && Item2.IsValid)
        {
            // Uses T's Equals, so strings compare by exact case-sensitive content.
            return Item1.Value!.Equals(Item2.Value!);
        }

        return true;
    }
}
