// Stand-in for Syncfusion.Maui.Inputs (not served by any registry here), written from its callers:
// the combo boxes of the XAML and code, their selection event arguments and the text style of the
// selected item.
namespace Syncfusion.Maui.Inputs
{
    /// <summary>
    /// A combo box: a drop-down list of items with one selected.
    /// </summary>
    public class SfComboBox : Syncfusion.Maui.Inputs.DropDownControls.DropDownListBase
    {
    }

    /// <summary>
    /// The items that a change of selection added and removed.
    /// </summary>
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; }

        public IList<object> RemovedItems { get; }
    }

    /// <summary>
    /// Text style of the selected item in the drop-down. Usable as a markup extension in XAML
    /// ({DropDownTextStyle TextColor=...}).
    /// </summary>
    public class DropDownTextStyle : Element, IMarkupExtension<DropDownTextStyle>
    {
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(DropDownTextStyle), null);

        public static readonly BindableProperty FontAttributesProperty =
            BindableProperty.Create(nameof(FontAttributes), typeof(FontAttributes), typeof(DropDownTextStyle), FontAttributes.None);

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public FontAttributes FontAttributes
        {
            get => (FontAttributes)GetValue(FontAttributesProperty);
            set => SetValue(FontAttributesProperty, value);
        }

        public DropDownTextStyle ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
