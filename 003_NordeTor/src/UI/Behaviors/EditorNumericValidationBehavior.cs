/*
 * Keeps an Editor's text numeric. Any non-blank edit that fails double.TryParse, or that contains
 * a carriage return, is reverted to the previous text, trimmed. A lone "-" is let through so a
 * negative number can be started, and blank text is never reverted.
 */
namespace NordeTor.UI.Behaviors;

public class EditorNumericValidationBehavior : Behavior<Editor>
{
    public double Min
    {
        get; set;
    } = double.NegativeInfinity;
    public double Max
    {
        get; set;
    } = double.NegativeInfinity;
    public bool CheckRange
    {
        get; set;
    }

    protected override void OnAttachedTo(Editor editor)
    {
        editor.TextChanged += OneditorTextChanged;

        base.OnAttachedTo(editor);
    }

    protected override void OnDetachingFrom(Editor editor)
    {
        editor.TextChanged -= OneditorTextChanged;
        base.OnDetachingFrom(editor);
    }

    void OneditorTextChanged(object sender, TextChangedEventArgs args)
    {
        bool value = false;
        if (!string.IsNullOrWhiteSpace(args.NewTextValue))
        {
            // The carriage-return flag is needed because TryParse allows trailing white space:
            // "12" becoming "12\r" parses as 12 but is still reverted to "12".
            if (args.NewTextValue.Contains('\r'))
            {
                value = true;
            }
            if (args.NewTextValue != "-" && !double.TryParse(args.NewTextValue, out var number))
            {
                ((Editor)sender).Text = args.OldTextValue?.Trim();
                return;
            }

            if (value)
            {
                ((Editor)sender).Text = args.OldTextValue?.Trim();
            }
        }
    }
}
