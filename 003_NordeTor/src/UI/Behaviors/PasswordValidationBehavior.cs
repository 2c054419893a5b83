/*
 * Lets an Entry grow only one character at a time and truncates it to MaxLength. It colours the
 * text red when its length is below MinLength, and otherwise uses the EntryTextColor resource.
 * Deleting is never blocked, since shrinking text never meets the growth checks.
 */
namespace NordeTor.UI.Behaviors;

public class PasswordValidationBehavior : Behavior<Entry>
{
    public int MaxLength
    {
        get; set;
    }

    public int MinLength
    {
        get; set;
    }
    
    private EventHandler<EventArguments.InvalidPasswordCharacterEventArgs> _validationFailed;

    /// <summary>
    /// Stored through ValidationFailedProperty, not through the private field above.
    /// </summary>
    public EventHandler<EventArguments.InvalidPasswordCharacterEventArgs> ValidationFailed
    {
        get => (EventHandler<EventArguments.InvalidPasswordCharacterEventArgs>)GetValue(ValidationFailedProperty);
        set => SetValue(ValidationFailedProperty, value);
    }

    protected override void OnAttachedTo(Entry entry)
    {
        entry.TextChanged += OnEntryTextChanged;
        base.OnAttachedTo(entry);
    }
	
    protected override void OnDetachingFrom(Entry entry)
    {
        entry.TextChanged -= OnEntryTextChanged;
        base.OnDetachingFrom(entry);
    }
	
    void OnEntryTextChanged(object sender, TextChangedEventArgs args)
    {
        var entry = ((Entry)sender);

        if(args.OldTextValue == null && args.NewTextValue != null 
           && args.NewTextValue.Length > 1)
        {
            // A first text longer than one character is removed, so pasting "secret" into an empty
            // entry leaves it empty.
            entry.Text = entry.Text.Replace(args.NewTextValue, "");
            return;
        }
        
        // Growth of two or more characters at once is rejected. For example, "abc" becoming
        // "abcde" leaves "abc".
        if(args.NewTextValue != null && args.OldTextValue != null 
           && args.NewTextValue.Length - args.OldTextValue.Length > 1)
        {
            entry.Text = args.OldTextValue;
            return;
        }

        // Null new text counts as length 0.
        var textLength = args.NewTextValue?.Length ?? 0;
        // With MaxLength 8, nine characters are cut to the first eight, and the colour is not
        // updated on this pass. The default MaxLength 0 cuts any text to empty.
        if (textLength > MaxLength)
        {
            ((Entry)sender).Text = args.NewTextValue.Substring(0, MaxLength);
            return;
        }

        // With MinLength 6 and MaxLength 12, four characters show red and six show the resource
        // colour.
        if (textLength < MinLength || textLength > MaxLength)
        {
            ((Entry)sender).TextColor = Colors.Red;
        }
        else
        {
            ((Entry)sender).TextColor = (Color)Application.Current.Resources["EntryTextColor"];
        }
    }
    /// <summary>
    /// Holds an event handler delegate as a bindable value, null by default and two-way by default.
    /// </summary>
    public static readonly BindableProperty ValidationFailedProperty =
         BindableProperty.Create(
             "ValidationFailed",
             typeof(EventHandler<EventArguments.InvalidPasswordCharacterEventArgs>),
             typeof(PasswordValidationBehavior),
             defaultValue: null,
             defaultBindingMode: BindingMode.TwoWay
         );
}
