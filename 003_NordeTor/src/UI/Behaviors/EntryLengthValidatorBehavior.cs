/*
 * Restores the previous text whenever an edit makes non-blank Entry text longer than MaxLength.
 * Whitespace-only text is never checked.
 */
namespace NordeTor.UI.Behaviors;

public class EntryLengthValidatorBehavior : Behavior<Entry>
{
    public int MaxLength { get; set; }

    protected override void OnAttachedTo(Entry bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.TextChanged += OnEntryTextChanged;
    }

    protected override void OnDetachingFrom(Entry bindable)
    {
        base.OnDetachingFrom(bindable);
        bindable.TextChanged -= OnEntryTextChanged;
    }

    void OnEntryTextChanged(object sender, TextChangedEventArgs args)
    {
        var entry = (Entry)sender;

        // With the default MaxLength of 0, every non-blank edit is undone. With MaxLength 5,
        // "hello" becoming "hello!" returns to "hello".
        if (!string.IsNullOrWhiteSpace(args.NewTextValue) && args.NewTextValue.Length > MaxLength)
        {
            entry.Text = args.OldTextValue;
        }
    }
}
