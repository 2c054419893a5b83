// Stand-in for Syncfusion.Maui.Buttons (not served by any registry here), written from its callers:
// radio buttons with a Value inside a radio group whose SelectedValue is bound and whose
// CheckedChanged event tells which button was checked, or grouped by GroupName on a page.
namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A radio button: checking it unchecks the other buttons of its group.
    /// </summary>
    public class SfRadioButton : ToggleButton
    {
        public static readonly BindableProperty ValueProperty =
            BindableProperty.Create(nameof(Value), typeof(object), typeof(SfRadioButton), null);

        public static readonly BindableProperty GroupNameProperty =
            BindableProperty.Create(nameof(GroupName), typeof(string), typeof(SfRadioButton), null);

        /// <summary>The value the group takes as SelectedValue while this button is checked.</summary>
        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// Outside a radio group, the buttons of one page with the same group name form a group.
        /// </summary>
        public string GroupName
        {
            get => (string)GetValue(GroupNameProperty);
            set => SetValue(GroupNameProperty, value);
        }

        /// <summary>
        /// A tap checks the button; a checked radio button stays checked.
        /// </summary>
        protected override void OnTapped()
        {
            IsChecked = true;
        }

        protected override void OnStateChanged(bool? isChecked)
        {
            if (isChecked != true)
            {
                return;
            }

            if (Parent is SfRadioGroup group)
            {
                group.OnButtonChecked(this);
            }
            else if (!string.IsNullOrEmpty(GroupName))
            {
                Element root = this;
                while (root.Parent != null)
                {
                    root = root.Parent;
                }
                foreach (var other in ((IVisualTreeElement)root).GetVisualTreeDescendants().OfType<SfRadioButton>())
                {
                    if (other != this && other.GroupName == GroupName)
                    {
                        other.IsChecked = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A group of radio buttons, laid out as a stack, of which one at most is checked.
    /// </summary>
    public class SfRadioGroup : StackLayout
    {
        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(SfRadioGroup), null, BindingMode.TwoWay, propertyChanged: OnSelectedValueChanged);

        private SfRadioButton _checkedButton;

        /// <summary>Raised when another button of the group is checked.</summary>
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;

        /// <summary>The Value of the checked button.</summary>
        public object SelectedValue
        {
            get => GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is SfRadioButton button && SelectedValue != null && Equals(button.Value, SelectedValue))
            {
                button.IsChecked = true;
            }
        }

        internal void OnButtonChecked(SfRadioButton button)
        {
            if (_checkedButton == button)
            {
                return;
            }

            var previous = _checkedButton;
            _checkedButton = button;
            foreach (var other in Children.OfType<SfRadioButton>().Where(b => b != button))
            {
                other.IsChecked = false;
            }
            SelectedValue = button.Value;
            CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(previous, button));
        }

        private static void OnSelectedValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var group = (SfRadioGroup)bindable;
            var button = group.Children.OfType<SfRadioButton>().FirstOrDefault(b => Equals(b.Value, newValue));
            if (button != null)
            {
                button.IsChecked = true;
            }
        }
    }

    /// <summary>
    /// The radio buttons checked before and now.
    /// </summary>
    public class CheckedChangedEventArgs : EventArgs
    {
        public CheckedChangedEventArgs(SfRadioButton previousItem, SfRadioButton currentItem)
        {
            PreviousItem = previousItem;
            CurrentItem = currentItem;
        }

        public SfRadioButton PreviousItem { get; }

        public SfRadioButton CurrentItem { get; }
    }
}
