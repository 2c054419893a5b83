/*
 * Validates an Entry on every text change according to EntryType. Text, Email and Numeric strip
 * disallowed characters, Regex only checks a pattern, AlphaNumeric rejects multi-character
 * insertions, and None enforces MaxLength by restoring the old text. Every mode except None then
 * colours the text through ChangeTextColors, which combines the mode's verdict with the length
 * rules in CheckValidLength.
 */
using System.Text.RegularExpressions;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Behaviors;

public class EntryValidationBehavior : Behavior<Entry>
{
    public enum ValueType
    {
        Text,
        Email,
        Numeric,
        Regex,
        AlphaNumeric,
        None
    }
    public ValueType EntryType
    {
        get; set;
    }
    public string RegexString
    {
        get; set;
    }
    public int MinLength
    {
        get; set;
    }
    public int MaxLength
    {
        get; set;
    }

    /// <summary>
    /// Overwritten from the PrimaryTextColor resource at the start of each handled change, so a
    /// value set here does not survive the first edit.
    /// </summary>
    public Color TextColor { get; set; }

    /// <summary>
    /// When left null, Colors.Red is used for invalid text.
    /// </summary>
    public Color ErrorColor { get; set; }

    protected override void OnAttachedTo(Entry bindable)
    {
        bindable.TextChanged += HandleTextChanged;
        base.OnAttachedTo(bindable);
    }

    private void HandleTextChanged(object sender, TextChangedEventArgs e)
    {
        // Clearing the entry leaves the colour from the last edit unchanged.
        if (string.IsNullOrEmpty(e.NewTextValue)) //for deletion text
        {
            return;
        }

        Entry entry = (Entry)sender;
        var isValid = false;
        TextColor = (Color)Application.Current.Resources["PrimaryTextColor"];

        if (e.NewTextValue != null)
        {
            switch (EntryType)
            {
                case ValueType.Text:
                    // Keeps ASCII letters and spaces only, so the colour then depends on length
                    // alone.
                    entry.Text = Regex.Replace(e.NewTextValue, "[^a-zA-Z ]+", "");
                    ChangeTextColors(entry, isValid: true);
                    break;
                case ValueType.Email:
                    entry.Text = Regex.Replace(e.NewTextValue, "[^0-9a-zA-Z.@#_-]+", "");

                    isValid = ValidationHelper.IsValidEmailAddress(e.NewTextValue);
                    ChangeTextColors(entry, isValid);
                    break;
                case ValueType.Numeric:
                    // Digits only, so a minus sign or decimal point is removed as it is typed.
                    entry.Text = Regex.Replace(e.NewTextValue, "[^0-9]+", "");
                    ChangeTextColors(entry, isValid: true);

                    break;
                case ValueType.Regex:
                    // The text is not filtered here, only coloured by the pattern match and the
                    // length check.
                    isValid = ValidationHelper.IsValidRegexValue(e.NewTextValue, RegexString);
                    ChangeTextColors(entry, isValid);
                    break;
                case ValueType.AlphaNumeric:
                    //if old text null --> new text should be single char
                    if (e.OldTextValue == null && e.NewTextValue != null && e.NewTextValue.Length > 1)
                    {
                        // Pasting "abc" into an empty entry removes that text again and leaves the
                        // entry empty.
                        entry.Text = entry.Text.Replace(e.NewTextValue, "");
                    }
                    //if newtext - oldtext > 1 --> single char could be typed, from clipboard paste
                    else if (e.NewTextValue != null && e.OldTextValue != null
                        && e.NewTextValue.Length - e.OldTextValue.Length > 1)
                    {
                        // A jump of two or more characters is rejected. For example, "ab"
                        // becoming "abcd" leaves "ab".
                        entry.Text = e.OldTextValue;
                    }

                    ChangeTextColors(entry, isValid: true);

                    break;
                default:
                    // With MaxLength 0 this mode does nothing. With MaxLength 3, "abcd" is
                    // replaced by the previous text, and no colour is set.
                    if (MaxLength > 0)
                    {
                        isValid = e.NewTextValue.Length > 0 && e.NewTextValue.Length <= MaxLength;
                        entry.Text = isValid ? e.NewTextValue : e.OldTextValue;
                    }
                    break;
            }
        }
    }

    private void ChangeTextColors(Entry sender, bool isValid)
    {
        // A null TextColor falls back to Transparent, not to the entry's previous colour.
        var defaultValue = TextColor is null ? Colors.Transparent : TextColor;
        var inError = ErrorColor is null ? Colors.Red : ErrorColor;

        sender.TextColor = isValid && CheckValidLength(sender) ? defaultValue : inError;
    }

    bool CheckValidLength(Entry sender)
    {
        if (string.IsNullOrEmpty(sender.Text))
        {
            return false;
        }

        if (MaxLength == 0)
        {
            return true;
        }
        
        // A MinLength not below MaxLength makes every non-empty text invalid.
        if (MinLength >= MaxLength)
        {
            return false;
        }

        //It will automatically prevent if user inputs more
        if (sender.Text.Length > MaxLength)
        {
            // Only one character is dropped: seven characters against MaxLength 5 become six, and
            // the check below still fails.
            sender.Text = sender.Text.Remove(sender.Text.Length - 1);
        }

        // MinLength is exclusive: with MinLength 2 and MaxLength 5, "ab" is invalid, while "abc"
        // through "abcde" are valid.
        return sender.Text.Length <= MaxLength && sender.Text.Length > MinLength;
    }

    protected override void OnDetachingFrom(Entry bindable)
    {
        bindable.TextChanged -= HandleTextChanged;
        base.OnDetachingFrom(bindable);
    }
}
