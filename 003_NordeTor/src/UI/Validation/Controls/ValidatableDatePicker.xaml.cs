/*
 * A date picker control that links focus changes to an IValidatable context: gaining focus resets
 * the context to valid with no errors, and losing focus asks it to validate again. Bindable
 * properties hold the automation ids and styles for the picker and its error label, and the
 * context itself, all with two-way binding.
 */
using NordeTor.UI.Controls.Components;
using LorraVex.Abstractions.Utilities;

namespace NordeTor.UI.Validation.Controls
{
    public partial class ValidatableDatePicker : ContentView
    {
        public static readonly BindableProperty DatePickerAutomationIdProperty = BindableProperty.Create(nameof(DatePickerAutomationId), typeof(string), typeof(ValidatableEntry), string.Empty, BindingMode.TwoWay);
        public static readonly BindableProperty ErrorLabelAutomationIdProperty = BindableProperty.Create(nameof(ErrorLabelAutomationId), typeof(string), typeof(ValidatableEntry), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// The default is null, and while it stays null both focus handlers do nothing.
        /// </summary>
        public static readonly BindableProperty ContextProperty = BindableProperty.Create(nameof(Context), typeof(IValidatable), typeof(ValidatableDatePicker), null, BindingMode.TwoWay);
        /// <summary>
        /// The default style is looked up once by the key ErrorTextStyle when the static field is
        /// initialized, and that lookup is not repeated for later instances.
        /// </summary>
        public static readonly BindableProperty ErrorStyleProperty = BindableProperty.Create(nameof(ErrorStyle), typeof(Style), typeof(ValidatableEntry), MauiUtilities.GetResource("ErrorTextStyle"), BindingMode.TwoWay);
        public static readonly BindableProperty DatePickerStyleProperty = BindableProperty.Create(nameof(DatePickerStyle), typeof(Style), typeof(ValidatableEntry), null, BindingMode.TwoWay);

        public string DatePickerAutomationId
        {
            get => (string)GetValue(DatePickerAutomationIdProperty);
            set => SetValue(DatePickerAutomationIdProperty, value);
        }
        public string ErrorLabelAutomationId
        {
            get => (string)GetValue(ErrorLabelAutomationIdProperty);
            set => SetValue(ErrorLabelAutomationIdProperty, value);
        }
        public IValidatable Context
        {
            get => (IValidatable)GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }
        public Style ErrorStyle
        {
            get => (Style)GetValue(ErrorStyleProperty);
            set => SetValue(ErrorStyleProperty, value);
        }
        public Style DatePickerStyle
        {
            get => (Style)GetValue(DatePickerStyleProperty);
            set => SetValue(DatePickerStyleProperty, value);
        }
        public ValidatableDatePicker()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marks the context valid and empties its error list, so an earlier failure no longer
        /// counts while the user picks a date.
        /// </summary>
        void DatePicker_Focused(object sender, FocusEventArgs e)
        {
            if (Context != null)
            {
                Context.IsValid = true;
                Context.Errors.Clear();
            }
        }
        /// <summary>
        /// Runs validation again after the reset made on focus, so the result reflects the date
        /// chosen.
        /// </summary>
        void DatePicker_Unfocused(object sender, FocusEventArgs e)
        {
            if (Context != null)
                Context.Validate();
        }
    }
}
