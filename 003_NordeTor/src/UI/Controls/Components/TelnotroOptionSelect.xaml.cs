/*
 * Shows a list of IOptionItem options and keeps each item's IsSelected flag in step with the
 * user's taps. Bindable properties give the XAML the list, an empty-list message, scroll bar
 * settings and the selection mode. When a row is tapped, the selection handler sets or flips
 * IsSelected on the items themselves. It then clears the CollectionView's own selection, so the
 * item flags, not the view, hold which options are chosen.
 */
using NordeTor.UI.Controls.Base;
using NordeTor.UI.Models.Options;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Windows.Input;

namespace NordeTor.UI.Controls.Components;

/// <summary>
/// A component (Content View) for creating a multi-selectable collection view.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TelnotroOptionSelect : ContentView
{
    /// <summary>
    /// Each wrapper below reads and writes through its BindableProperty, so bindings, styles and
    /// code all see one stored value.
    /// </summary>
    public ICommand ItemDeleted
    {
        get => (ICommand)GetValue(ItemDeletedProperty);
        set => SetValue(ItemDeletedProperty, value);
    }
    public bool IsScrollDisabled
    {
        get => (bool)GetValue(IsScrollDisabledProperty);
        set => SetValue(IsScrollDisabledProperty, value);
    }
    public string EmptyMessage
    {
        get => (string)GetValue(EmptyMessageProperty);
        set => SetValue(EmptyMessageProperty, value);
    }
    public bool IsMultipleSelect
    {
        get => (bool)GetValue(IsMultipleSelectProperty);
        set => SetValue(IsMultipleSelectProperty, value);
    }
    public bool IsEditable
    {
        get => (bool)GetValue(IsEditableProperty);
        set => SetValue(IsEditableProperty, value);
    }
    /// <summary>
    /// Defaults to true through IsMandatoryProperty, while the other boolean options default to
    /// false.
    /// </summary>
    public bool IsMandatory
    {
        get => (bool)GetValue(IsMandatoryProperty);
        set => SetValue(IsMandatoryProperty, value);
    }
    /// <summary>
    /// Both scroll bar settings default to ScrollBarVisibility.Never, so no scroll bar shows unless
    /// a page sets one.
    /// </summary>
    public ScrollBarVisibility HorizontalScrollBarVisibility
    {
        get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
        set => SetValue(HorizontalScrollBarVisibilityProperty, value);
    }
    public ScrollBarVisibility VerticalScrollBarVisibility
    {
        get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
        set => SetValue(VerticalScrollBarVisibilityProperty, value);
    }
    public bool UseCollectionView
    {
        get => (bool)GetValue(UseCollectionViewProperty);
        set => SetValue(UseCollectionViewProperty, value);
    }
    public ObservableCollection<IOptionItem> Options
    {
        get => (ObservableCollection<IOptionItem>)GetValue(OptionsProperty);
        set => SetValue(OptionsProperty, value);
    }

    #region Bindable Properties

    public static readonly BindableProperty ItemSelectedProperty =
        BindableProperty.Create(nameof(ItemDeleted), typeof(ICommand), typeof(OptionSelectList));

    public static readonly BindableProperty ItemDeletedProperty =
        BindableProperty.Create(nameof(ItemDeleted), typeof(ICommand), typeof(OptionSelectList));

    public static readonly BindableProperty IsScrollDisabledProperty =
        BindableProperty.Create(nameof(IsScrollDisabled), typeof(bool), typeof(TelnotroOptionSelect), false);

    public static readonly BindableProperty EmptyMessageProperty =
        BindableProperty.Create(nameof(EmptyMessage), typeof(string), typeof(TelnotroOptionSelect), string.Empty);

    public static readonly BindableProperty IsMultipleSelectProperty =
        BindableProperty.Create(nameof(IsMultipleSelect), typeof(bool), typeof(TelnotroOptionSelect), false);

    public static readonly BindableProperty IsEditableProperty =
        BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(TelnotroOptionSelect), false);

    public static readonly BindableProperty IsMandatoryProperty =
        BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(TelnotroOptionSelect), true);

    public static readonly BindableProperty HorizontalScrollBarVisibilityProperty =
        BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(TelnotroOptionSelect), ScrollBarVisibility.Never);

    public static readonly BindableProperty VerticalScrollBarVisibilityProperty =
        BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(TelnotroOptionSelect), ScrollBarVisibility.Never);

    /// <summary>
    /// The defaultValueCreator runs once per control, so every instance starts with its own empty
    /// collection rather than sharing one default object. TwoWay lets a replaced collection flow
    /// back to the bound source.
    /// </summary>
    public static readonly BindableProperty OptionsProperty =
        BindableProperty.Create(nameof(Options), typeof(ObservableCollection<IOptionItem>), typeof(TelnotroOptionSelect),
            defaultValueCreator: _ => new ObservableCollection<IOptionItem>(), defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnOptionSelect);

    public static readonly BindableProperty UseCollectionViewProperty =
       BindableProperty.Create(nameof(UseCollectionView), typeof(bool), typeof(TelnotroOptionSelect), false,
           defaultBindingMode: BindingMode.TwoWay,
           propertyChanged: OnUseCollectionPropertyChanged);
    #endregion

    /// <summary>
    /// InitializeComponent builds the XAML-defined layout and must run before any named element in
    /// it is used.
    /// </summary>
    public TelnotroOptionSelect()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A new Options collection from a binding is copied to the Options property, which the list
    /// reads.
    /// </summary>
    private static void OnOptionSelect(BindableObject bindable, object oldValue, object newValue)
    {
        var control = (TelnotroOptionSelect)bindable;
        // A null or wrongly typed value becomes an empty collection, so the selection handler's
        // Options.Where never runs on null.
        control.Options = newValue as ObservableCollection<IOptionItem> ?? [];
        control.OnPropertyChanged(nameof(Options));
    }

    private static void OnUseCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((TelnotroOptionSelect)bindable).UseCollectionView = (bool)newValue;
    }

    /// <summary>
    /// Marks the tapped option selected. Unless IsMultipleSelect is on, every other option is
    /// unselected first.
    /// </summary>
    private void OnOptionSelect(object sender, SelectionChangedEventArgs e)
    {
        // A change with nothing selected ends here. This includes the change that follows clearing
        // SelectedItem at the end of this method.
        if (e.CurrentSelection.FirstOrDefault() is not IOptionItem selected)
        {
            return;
        }

        if (!IsMultipleSelect)
        {
            // The comparison is by reference, so only the tapped object keeps its state; an equal
            // but separate item is still unselected.
            foreach (var option in Options.Where(o => o != selected))
            {
                option.IsSelected = false;
            }
        }

        // In multi-select mode a tap toggles the flag, so an item that was true becomes false. In
        // single mode it is always set to true, so tapping the chosen row again keeps it chosen.
        selected.IsSelected = IsMultipleSelect ? !selected.IsSelected : true;

        // The collection view's own selection is cleared so the same row can be tapped again.
        if (sender is CollectionView collectionView)
        {
            // When the sender is not a CollectionView, the item flags are still updated but no
            // view selection is reset.
            collectionView.SelectedItem = null;
        }
    }
}
