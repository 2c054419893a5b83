/*
 * Restores the previous Entry text whenever non-blank new text fails int.TryParse. A lone "-", a
 * decimal such as "1.5", or a value beyond the int range such as "3000000000" is undone.
 */
namespace NordeTor.UI.Behaviors;

public class IntegerOnlyBehavior : Behavior<Entry>
{
    protected override void OnAttachedTo(Entry entry)
    {
        entry.TextChanged += OnTextChanged;
        base.OnAttachedTo(entry);
    }

    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= OnTextChanged;
        base.OnDetachingFrom(entry);
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(e.NewTextValue))
            return;

        if (!int.TryParse(e.NewTextValue, out int result))
            ((Entry)sender).Text = e.OldTextValue;
    }
}
