namespace NordeTor.UI.Validation.Rules;

public class IsLengthValidRule<T> : IValidationRule<T>
{
    public string ValidationMessage { get; set; } = string.Empty;

    public int MinimunLength { get; set; }

    public int MaximunLength { get; set; }

    public bool IsOptionalField { get; set; }

    /// <summary>
    /// Validate if the length is valid.
    /// </summary>
    /// <param name="value">expecting a string</param>
    /// <returns>length is valid as an inclusive range.</returns>
    public bool Check(params T[] value)
    {
        // An optional field with a null value passes; a non-optional null fails below.
        if (IsOptionalField && value[0] == null)
        {
            return true;
        }

        if (value[0] == null)
        {
            return false;
        }

        // A non-null value that is not a string becomes null here and Trim then throws.
        var stringValue = value[0] as string;

        // Inclusive range on the trimmed length: MinimunLength 2 and MaximunLength 5 accept " ab "
        // (length 2).
        return stringValue!.Trim().Length >= MinimunLength
               && stringValue.Trim().Length <= MaximunLength;

    }
}
