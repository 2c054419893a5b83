/*
 * Builds one option row in code as a two-row grid: checkbox, option text and delete button across
 * the top, and a full-width separator below. Bindings without a source read the row's
 * BindingContext, the option item, for its text and checked state. Bindings whose source is this
 * row read the row's own properties, which only switch parts on or off. The delete button leaves
 * its Command unused; its Clicked handler looks up Identifier and runs it with the BindingContext.
 */
using System.Windows.Input;

namespace NordeTor.UI.Models.Options;

/// <summary>
/// One row of a TelnotroOptionSelect, bound to an <see cref="IOptionItem"/>: the option's text, a
/// check mark while the row's option is selected and IsSelected (multiple select) is on, a delete
/// button while IsDeletable, and a separator line while ShowsSeparator.
/// </summary>
public class TelnotroOptionSelectDataItem : ContentView
{
    /// <summary>
    /// Typed as object, so anything can be bound. A value that is not an ICommand makes the delete
    /// button do nothing.
    /// </summary>
    public static readonly BindableProperty IdentifierProperty =
        BindableProperty.Create(
            propertyName: nameof(Identifier),
            returnType: typeof(object),
            declaringType: typeof(TelnotroOptionSelectDataItem),
            defaultValue: null);

    /// <summary>
    /// What the delete button runs: an ICommand, given the row's option as its parameter.
    /// </summary>
    public object Identifier
    {
        get => GetValue(IdentifierProperty);
        set => SetValue(IdentifierProperty, value);
    }

    public static readonly BindableProperty IsSelectedProperty =
        BindableProperty.Create(
            propertyName: nameof(IsSelected),
            returnType: typeof(bool),
            declaringType: typeof(TelnotroOptionSelectDataItem),
            defaultValue: false);

    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedProperty);
        set => SetValue(IsSelectedProperty, value);
    }

    public static readonly BindableProperty IsDeletableProperty =
        BindableProperty.Create(
            propertyName: nameof(IsDeletable),
            returnType: typeof(bool),
            declaringType: typeof(TelnotroOptionSelectDataItem),
            defaultValue: false);

    public bool IsDeletable
    {
        get => (bool)GetValue(IsDeletableProperty);
        set => SetValue(IsDeletableProperty, value);
    }

    public static readonly BindableProperty ShowsSeparatorProperty =
        BindableProperty.Create(
            propertyName: nameof(ShowsSeparator),
            returnType: typeof(bool),
            declaringType: typeof(TelnotroOptionSelectDataItem),
            defaultValue: false);

    public bool ShowsSeparator
    {
        get => (bool)GetValue(ShowsSeparatorProperty);
        set => SetValue(ShowsSeparatorProperty, value);
    }

    public TelnotroOptionSelectDataItem()
    {
        // InputTransparent passes taps through, so the checkbox only displays the item's state and
        // never changes it.
        var checkBox = new CheckBox { InputTransparent = true, VerticalOptions = LayoutOptions.Center };
        checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(nameof(IOptionItem.IsSelected)));
        // Two IsSelected values meet here: the item's value decides whether the box is checked,
        // and the row's value decides whether the box shows at all.
        checkBox.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(IsSelected), source: this));

        var optionLabel = new Label { VerticalOptions = LayoutOptions.Center };
        optionLabel.SetBinding(Label.TextProperty, new Binding(nameof(IOptionItem.Option)));
        optionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

        var deleteButton = new Button { Text = "\u2715", BackgroundColor = Colors.Transparent, VerticalOptions = LayoutOptions.Center };
        deleteButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(IsDeletable), source: this));
        deleteButton.SetBinding(Button.CommandParameterProperty, new Binding("."));
        deleteButton.Clicked += (sender, args) =>
        {
            // Reads BindingContext at click time, so the option passed is the one the row shows
            // now. A non-command Identifier, or CanExecute returning false, skips the call.
            if (Identifier is ICommand command && command.CanExecute(BindingContext))
            {
                command.Execute(BindingContext);
            }
        };

        var separator = new BoxView { HeightRequest = 1 };
        separator.SetDynamicResource(BoxView.ColorProperty, "ColorSectionDivider");
        separator.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(ShowsSeparator), source: this));

        // The checkbox and button columns size to their content and the label takes the rest. When
        // the checkbox is hidden, its Auto column shrinks to nothing and the text moves left.
        // Padding is 10 horizontally and 5 vertically.
        var grid = new Grid
        {
            Padding = new Thickness(10, 5),
            ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) },
            RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto) }
        };
        grid.Add(checkBox, 0, 0);
        grid.Add(optionLabel, 1, 0);
        grid.Add(deleteButton, 2, 0);
        grid.Add(separator, 0, 1);
        // Spans all three columns, so the line also runs under the checkbox and the button.
        Grid.SetColumnSpan(separator, 3);

        Content = grid;
    }
}
