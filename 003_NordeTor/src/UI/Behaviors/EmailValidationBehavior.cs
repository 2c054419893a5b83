/*
 * Filters an Entry as it is typed, removing every character other than ASCII letters, digits, '.',
 * '@', '#' and '_'. It then colours the text red when ValidationHelper rejects it as an email
 * address, and resets the colour to null when it accepts it.
 */
using System.Text.RegularExpressions;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Behaviors;

public class EmailValidationBehavior : Behavior<Entry>
{		
    protected override void OnAttachedTo(Entry bindable)
    {
        bindable.TextChanged += HandleTextChanged;
        base.OnAttachedTo(bindable);
    }

    private void HandleTextChanged(object sender, TextChangedEventArgs e)
    {
        Entry entry = (Entry)sender;
        if (e.NewTextValue != null)
        {
            entry.Text = Regex.Replace(e.NewTextValue, "[^0-9a-zA-Z.@#_]+", "");
            // Validity is judged on the new text as typed, before the filtering above.
            var isValid = ValidationHelper.IsValidEmailAddress(e.NewTextValue);
            ((Entry)sender).TextColor = isValid ? null : Colors.Red;
        }
    }

    protected override void OnDetachingFrom(Entry bindable)
    {
        bindable.TextChanged -= HandleTextChanged;
        base.OnDetachingFrom(bindable);
    }
}
