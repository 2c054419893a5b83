/*
 * A FlexLayout subclass that turns a Spacing value into extra child margins and uses its own
 * layout manager, which wraps children into lines. A Spacing change goes through
 * SpacingPropertyChanged, which adds to every child's margin only the difference from the last
 * applied value, kept in _internalSpacingProperty. Children added later get the full Spacing.
 * OnsetFlexLayoutManager sizes children from frames that the base flex engine computes, then
 * places them by their DesiredSize. It fills a line until the next child would overflow it, then
 * starts a new line.
 */
using LorraVex.Utilities;
using static Microsoft.Maui.Controls.BindableProperty;

namespace NordeTor.UI.Controls.Components;

public class OnsetFlexLayout : FlexLayout
{
    /// <summary>
    /// This field is per instance, so each OnsetFlexLayout keeps its own stored spacing value. Its -1
    /// matches the SpacingProperty default.
    /// </summary>
    private double _internalSpacingProperty = -1;

    /// <summary>
    /// The change callback runs after the new value is stored, so Spacing already returns the new
    /// value inside it.
    /// </summary>
    public static readonly BindableProperty SpacingProperty = Create(
        nameof(Spacing),
        typeof(double),
        typeof(OnsetFlexLayout),
        -1.0,
        propertyChanged: SpacingPropertyChanged);

    public OnsetFlexLayout() : base()
    {
        // Attach a handler to the ChildAdded event
        ChildAdded += OnChildAdded;
    }

    public double Spacing
    {
        get => (double)GetValue(SpacingProperty);
        set => SetValue(SpacingProperty, value);
    }

    private static void SpacingPropertyChanged(
        BindableObject bindable,
        object oldValue,
        object newValue)
    {
        var layout = bindable as OnsetFlexLayout;
        // UpdateChildrenSpacing must run before the field is updated, because it subtracts the old
        // stored value. Going from 4 to 10 adds 6 to each child's margins; storing first would add
        // 0. Equal values are skipped, so margins are not touched.
        if (layout._internalSpacingProperty != (double)newValue)
        {
            layout.UpdateChildrenSpacing();
            layout._internalSpacingProperty = (double)newValue;
        }
    }

    /// <summary>
    /// Swapping the manager means measuring and placement come from OnsetFlexLayoutManager rather
    /// than from FlexLayout's own arrangement.
    /// </summary>
    protected override Microsoft.Maui.Layouts.ILayoutManager CreateLayoutManager()
    {
        return new OnsetFlexLayoutManager(this);
    }

    private void UpdateChildrenSpacing()
    {
        // The delta can be negative, so lowering Spacing takes the same amount back off the
        // margins.
        double spacingToApply = Spacing - _internalSpacingProperty;

        foreach (var child in Children)
        {
            ApplySpacingToChild((View)child, spacingToApply);
        }
    }

    private void OnChildAdded(object sender, ElementEventArgs e)
    {
        // Only a positive Spacing is applied, and in full rather than as a delta, because a new
        // child has received none of the earlier changes.
        if (Spacing > 0)
        {
            ApplySpacingToChild(e.Element as View, Spacing);
        }
    }

    /// <summary>
    /// The spacing is added to both opposite sides. Column and ColumnReverse pad left and right,
    /// and every other direction pads top and bottom.
    /// </summary>
    private void ApplySpacingToChild(View e, double spacingToApply)
    {
        var margin = e.Margin;
        if (Direction == Microsoft.Maui.Layouts.FlexDirection.Column ||
            Direction == Microsoft.Maui.Layouts.FlexDirection.ColumnReverse)
        {
            margin = new Thickness(margin.Left + spacingToApply, margin.Top, margin.Right + spacingToApply, margin.Bottom);
        }
        else
        {
            margin = new Thickness(margin.Left, margin.Top + spacingToApply, margin.Right, margin.Bottom + spacingToApply);
        }
        e.Margin = margin;
    }
}

/// <summary>
/// Measure and ArrangeChildren walk the same children with the same wrap rule, but read child sizes
/// from different sources.
/// </summary>
public class OnsetFlexLayoutManager : Microsoft.Maui.Layouts.ILayoutManager
{
    private readonly OnsetFlexLayout mainLayout;

    public OnsetFlexLayoutManager(OnsetFlexLayout flex)
    {
        mainLayout = flex;
    }

    public Microsoft.Maui.Graphics.Size Measure(double widthConstraint, double heightConstraint)
    {
        double totalWidth = 0;
        double totalHeight = 0;
        double currentLineMax = 0;
        double currentLineTotal = 0;
        double actualWidth = 0;
        double actualHeight = 0;

        // Running the base flex layout first makes GetFlexFrame below return frames computed for
        // these constraints.
        mainLayout.Layout(widthConstraint, heightConstraint);
        foreach (var child in mainLayout.Children)
        {
            if (child.Visibility == Microsoft.Maui.Visibility.Collapsed)
            {
                continue;
            }

            var frame = mainLayout.GetFlexFrame(child).Size;
            var childWidth = frame.Width;
            var childHeight = frame.Height;

            // In Column and ColumnReverse, children line up along the width and wrap to a new row
            // once the running width would pass widthConstraint. Each row's tallest child sets how
            // far the next row moves down. Example: with a constraint of 100 and children of 60x20
            // and 50x30, the second child wraps, giving width 60 and height 20+30=50, returned as
            // 61x51.
            if (UtilityMethods.IsEqualsToAny(mainLayout.Direction, Microsoft.Maui.Layouts.FlexDirection.Column, Microsoft.Maui.Layouts.FlexDirection.ColumnReverse))
            {
                // If a child wider than the constraint starts a line, it wraps with a zero line
                // height, so it still takes a row of its own.
                if (totalWidth + childWidth > widthConstraint)
                {
                    totalWidth = 0;
                    totalHeight += currentLineMax;
                    currentLineMax = 0;
                }

                totalWidth += childWidth;
                currentLineMax = Math.Max(currentLineMax, childHeight);

                actualWidth = Math.Max(actualWidth, totalWidth);
                actualHeight = Math.Max(actualHeight, totalHeight + currentLineMax);
            }
            else
            {
                // Other directions stack children down the height and start a new column when the
                // running height would pass heightConstraint. Each column's widest child sets the
                // next column's offset.
                if (totalHeight + childHeight > heightConstraint)
                {
                    totalHeight = 0;
                    totalWidth += currentLineTotal;
                    currentLineTotal = 0;
                }

                totalHeight += childHeight;
                currentLineTotal = Math.Max(currentLineTotal, childWidth);

                actualHeight = Math.Max(actualHeight, totalHeight);
                actualWidth = Math.Max(actualWidth, totalWidth + currentLineTotal);
            }
        }


        // One unit is added to each dimension of the computed extent.
        return new Microsoft.Maui.Graphics.Size(actualWidth + 1, actualHeight + 1);
    }

    /// <summary>
    /// Placement uses each child's DesiredSize rather than the flex frames used in Measure, and
    /// wraps against bounds rather than the measure constraints. Positions start at 0,0 whatever
    /// bounds.X and bounds.Y are. Reversed directions are placed in the same order as their forward
    /// forms.
    /// </summary>
    public Microsoft.Maui.Graphics.Size ArrangeChildren(Microsoft.Maui.Graphics.Rect bounds)
    {
        double currentX = 0;
        double currentY = 0;
        double currentLineMax = 0;
        double currentLineTotal = 0;

        foreach (var child in mainLayout.Children)
        {
            // Check if the child is collapsed and not visible
            if (child.Visibility == Microsoft.Maui.Visibility.Collapsed)
            {
                continue; // Skip rendering this child
            }

            var childSize = child.DesiredSize;
            var childWidth = childSize.Width;
            var childHeight = childSize.Height;

            // Check if the next child will fit on the current line
            if (UtilityMethods.IsEqualsToAny(mainLayout.Direction, Microsoft.Maui.Layouts.FlexDirection.Column, Microsoft.Maui.Layouts.FlexDirection.ColumnReverse))
            {
                if (currentX + childWidth > bounds.Width)
                {
                    currentX = 0;
                    currentY += currentLineMax;
                    currentLineMax = 0;
                }

                // Position the child
                child.Arrange(new Microsoft.Maui.Graphics.Rect(currentX, currentY, childWidth, childHeight));

                // Move to the next position in the line
                currentX += childWidth;
                currentLineMax = Math.Max(currentLineMax, childHeight);
            }
            else
            {
                // This mirrors the row wrap: a column break moves right by the widest child of the
                // finished column.
                if (currentY + childHeight > bounds.Height)
                {
                    currentY = 0;
                    currentX += currentLineTotal;
                    currentLineTotal = 0;
                }

                // Position the child
                child.Arrange(new Microsoft.Maui.Graphics.Rect(currentX, currentY, childWidth, childHeight));

                // Move to the next position in the line
                currentY += childHeight;
                currentLineTotal = Math.Max(currentLineTotal, childWidth);
            }
        }

        // The whole bounds are reported as used, however much space the lines took.
        return new Microsoft.Maui.Graphics.Size(bounds.Width, bounds.Height);
    }
}
