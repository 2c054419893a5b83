/*
 * Keeps an Entry's text a parseable double, restoring the previous trimmed text otherwise but
 * letting a lone "-" through. When CheckRange is set, values outside Min to Max are replaced with
 * the nearer bound's text. Blank text is not checked.
 */
namespace NordeTor.UI.Behaviors;

public class NumericValidationBehavior : Behavior<Entry>
{
    public double Min
    {
        get; set;
    } = double.NegativeInfinity;
    public double Max
    {
        // With the default infinite bounds, CheckRange clamps nothing.
        get; set;
    } = double.PositiveInfinity;
    public bool CheckRange
    {
        get; set;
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
        if (!string.IsNullOrWhiteSpace(args.NewTextValue))
        {
            bool isValid = double.TryParse(args.NewTextValue, out double result);
            

            if (args.NewTextValue != "-" && !isValid)
            {
                ((Entry)sender).Text = args.OldTextValue?.Trim();
                return;
            }
            // When CheckRange is set, out-of-range values are replaced by the bound's text. With Max 100,
            // typing 150 gives "100".
            if (CheckRange && result > Max)
            {
                ((Entry)sender).Text = Max.ToString();
                return;
            }
            // A lone "-" leaves result at 0, so with CheckRange set and Min 1 it is replaced by
            // "1".
            if (CheckRange && result < Min)
            {
                ((Entry)sender).Text = Min.ToString();
                return;
            }          
        }
    }
}
