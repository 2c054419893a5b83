// Stand-in for Syncfusion.Maui.Inputs (not served by any registry here), written from its callers:
// the combo boxes in the XAML and code bind ItemsSource, SelectedItem / SelectedIndex,
// DisplayMemberPath, TextMemberPath, ItemTemplate and the selected item's text style, and listen
// to SelectionChanged and DropdownOpened.
using System.Collections;

namespace Syncfusion.Maui.Inputs.DropDownControls
{
    /// <summary>
    /// A drop-down list: it holds its items and one selected item, kept in step with the selected
    /// index, and tells of every change of selection.
    /// </summary>
    public class DropDownListBase : Syncfusion.Maui.Core.SfDropdownEntry
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(DropDownListBase), null, propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(DropDownListBase), null, BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(DropDownListBase), -1, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);

        public static readonly BindableProperty DisplayMemberPathProperty =
            BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(DropDownListBase), string.Empty);

        public static readonly BindableProperty TextMemberPathProperty =
            BindableProperty.Create(nameof(TextMemberPath), typeof(string), typeof(DropDownListBase), string.Empty);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(DropDownListBase), null);

        public static readonly BindableProperty IsEditableProperty =
            BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(DropDownListBase), false);

        public static readonly BindableProperty IsClearButtonVisibleProperty =
            BindableProperty.Create(nameof(IsClearButtonVisible), typeof(bool), typeof(DropDownListBase), true);

        public static readonly BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(DropDownListBase), TextAlignment.Start);

        public static readonly BindableProperty SelectedDropDownItemTextStyleProperty =
            BindableProperty.Create(nameof(SelectedDropDownItemTextStyle), typeof(Syncfusion.Maui.Inputs.DropDownTextStyle), typeof(DropDownListBase), null, propertyChanged: OnTextStyleChanged);

        private readonly Label _entry = new Label { VerticalTextAlignment = TextAlignment.Center };

        public DropDownListBase()
        {
            Content = _entry;
            // A tap on the entry opens the drop-down.
            var tap = new TapGestureRecognizer();
            tap.Tapped += (sender, e) => DropdownOpened?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);
        }

        /// <summary>Raised when the drop-down opens.</summary>
        public event EventHandler<EventArgs> DropdownOpened;

        /// <summary>Raised when the selected item changes.</summary>
        public event EventHandler<Syncfusion.Maui.Inputs.SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>The item property shown in the list.</summary>
        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        /// <summary>The item property shown in the entry for the selected item.</summary>
        public string TextMemberPath
        {
            get => (string)GetValue(TextMemberPathProperty);
            set => SetValue(TextMemberPathProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set => SetValue(IsEditableProperty, value);
        }

        public bool IsClearButtonVisible
        {
            get => (bool)GetValue(IsClearButtonVisibleProperty);
            set => SetValue(IsClearButtonVisibleProperty, value);
        }

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set => SetValue(HorizontalTextAlignmentProperty, value);
        }

        public Syncfusion.Maui.Inputs.DropDownTextStyle SelectedDropDownItemTextStyle
        {
            get => (Syncfusion.Maui.Inputs.DropDownTextStyle)GetValue(SelectedDropDownItemTextStyleProperty);
            set => SetValue(SelectedDropDownItemTextStyleProperty, value);
        }


        private bool _syncing;

        private List<object> Items => ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        private static void OnTextStyleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The style resolves its dynamic resources through the list it belongs to.
            if (newValue is Element style)
            {
                style.Parent = (Element)bindable;
            }
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (DropDownListBase)bindable;
            if (list.SelectedItem != null)
            {
                // A selected item stays selected; its index is looked up in the new items.
                list.SyncIndex(list.Items.IndexOf(list.SelectedItem));
            }
            else if (list.SelectedIndex >= 0)
            {
                // An index given before the items selects its item once they are there.
                OnSelectedIndexChanged(list, -1, list.SelectedIndex);
            }
        }

        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (DropDownListBase)bindable;
            list.SyncIndex(newValue == null ? -1 : list.Items.IndexOf(newValue));
            list._entry.Text = list.TextOf(newValue);

            var args = new Syncfusion.Maui.Inputs.SelectionChangedEventArgs(
                newValue == null ? new List<object>() : new List<object> { newValue },
                oldValue == null ? new List<object>() : new List<object> { oldValue });
            list.SelectionChanged?.Invoke(list, args);
        }

        private static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (DropDownListBase)bindable;
            if (list._syncing)
            {
                return;
            }

            var items = list.Items;
            var index = (int)newValue;
            if (index >= 0 && index < items.Count && !Equals(list.SelectedItem, items[index]))
            {
                list.SelectedItem = items[index];
            }
            else if (index < 0 && items.Count > 0)
            {
                list.SelectedItem = null;
            }
        }

        /// <summary>
        /// The text the entry shows for an item: its TextMemberPath (else DisplayMemberPath)
        /// property, or the item itself.
        /// </summary>
        private string TextOf(object item)
        {
            if (item == null)
            {
                return Placeholder;
            }
            var path = string.IsNullOrEmpty(TextMemberPath) ? DisplayMemberPath : TextMemberPath;
            var property = string.IsNullOrEmpty(path) ? null : item.GetType().GetProperty(path);
            return (property != null ? property.GetValue(item) : item)?.ToString();
        }

        /// <summary>
        /// Sets SelectedIndex to follow SelectedItem without selecting again.
        /// </summary>
        private void SyncIndex(int index)
        {
            _syncing = true;
            try
            {
                SelectedIndex = index;
            }
            finally
            {
                _syncing = false;
            }
        }
    }
}
