/*
 * Declares the bindable properties of an option-selection view and builds, in code, the row
 * template for its inner list, optionSelectlist. ItemsSource changes are pushed straight onto that
 * list. Each generated row binds to properties of the item it shows and routes taps, long presses
 * and delete taps to the Clicked, LongPressed and ItemDeletedInternal members of this control,
 * passing the item itself as parameter. Styles and the Inverter converter are looked up first in
 * the control's resources, then the application's, and sizes that differ per platform come from
 * OnPlatformValue.
 */
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using NordeTor.UI.Effects;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NordeTor.UI.Controls.Components;

public partial class OnsetOptionSelect : ContentView
{
    /// <summary>
    /// Defines the ItemsSourceProperty.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(
            propertyName: nameof(ItemsSource),
            returnType: typeof(IEnumerable),
            declaringType: typeof(OnsetOptionSelect),
            defaultValue: default(IEnumerable),
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnItemsSourceChanged);

    // get and set properties for list
    public IEnumerable ItemsSource
    {
        get => (IEnumerable)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    /// <summary>
    /// Runs after every ItemsSource change. A null new value fails the IEnumerable pattern, so
    /// clearing ItemsSource returns early and the inner list keeps whatever items it already has.
    /// </summary>
    private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
    {
        if (bindable is not OnsetOptionSelect control || newValue is not IEnumerable items)
            return;

        // Only when the previous value was null, as on the first assignment after the default, is
        // any binding on the inner list's ItemsSource removed, so the list's items then come from
        // this property alone; later changes just reassign.
        if (oldValue is null)
        {
            control.optionSelectlist.RemoveBinding(ListView.ItemsSourceProperty);
        }

        control.optionSelectlist.ItemsSource = items;
    }

    public bool IsCheckVisible
    {
        get => (bool)GetValue(IsCheckVisibleProperty);
        set => SetValue(IsCheckVisibleProperty, value);
    }

    /// <summary>
    /// The row template binds IsCheckVisible, IsExclusive and IsContextMenuOpen on each item,
    /// because its bindings without a source resolve against the row's item rather than against
    /// these control-level properties.
    /// </summary>
    public static readonly BindableProperty IsCheckVisibleProperty =
        BindableProperty.Create(
            propertyName: nameof(IsCheckVisible),
            returnType: typeof(bool),
            declaringType: typeof(OnsetOptionSelect),
            defaultValue: false);

    public bool IsExclusive
    {
        get => (bool)GetValue(IsExclusiveProperty);
        set => SetValue(IsExclusiveProperty, value);
    }

    public static readonly BindableProperty IsExclusiveProperty =
        BindableProperty.Create(
            propertyName: nameof(IsExclusive),
            returnType: typeof(bool),
            declaringType: typeof(OnsetOptionSelect),
            defaultValue: false);

    public bool IsContextMenuOpen
    {
        get => (bool)GetValue(IsContextMenuOpenProperty);
        set => SetValue(IsContextMenuOpenProperty, value);
    }

    public static readonly BindableProperty IsContextMenuOpenProperty =
        BindableProperty.Create(
            propertyName: nameof(IsContextMenuOpen),
            returnType: typeof(bool),
            declaringType: typeof(OnsetOptionSelect),
            defaultValue: false);

    public double RowHeight
    {
        get => (double)GetValue(RowHeightProperty);
        set => SetValue(RowHeightProperty, value);
    }

    /// <summary>
    /// The row template takes its minimum height from the inner list's RowHeight, not from this
    /// property, so the 30.0 default shows in rows only if the list's RowHeight is bound to it.
    /// </summary>
    public static readonly BindableProperty RowHeightProperty =
        BindableProperty.Create(
            propertyName: nameof(RowHeight),
            returnType: typeof(double),
            declaringType: typeof(OnsetOptionSelect),
            defaultValue: 30.0);

    /// <summary>
    /// Builds the row template of the option list.
    /// </summary>
    private DataTemplate CreateOptionItemTemplate()
    {
        // The factory runs once for each row the list creates, so every row gets its own view tree
        // and repeats the Inverter lookup, which yields null if no IValueConverter is registered
        // under that key.
        return new DataTemplate(() =>
        {
            var inverter = FindStaticResource("Inverter") as IValueConverter;

            var cell = new OnsetViewCell();
            // The OptionKey is prefixed for UI automation, so an item with OptionKey Dark gets the
            // AutomationId ContainerDark and the same accessible name.
            cell.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "Container{0:S}"));
            cell.SetValue(AutomationProperties.IsInAccessibleTreeProperty, true);
            cell.SetBinding(AutomationProperties.NameProperty, new Binding("OptionKey", stringFormat: "Container{0:S}"));
            cell.BindingContextChanged += ViewCell_BindingContextChanged;
            cell.CellSizeChanged += OnsetViewCell_CellSizeChanged;

            // Column 0 is star-sized for the title (row 0) and description (row 1). Column 1 is
            // auto-sized and stacks the radio, checkbox and delete views in one cell, each
            // spanning both rows, so visibility bindings decide which one shows.
            var grid = new Grid
            {
                Padding = new Thickness(8, 8, 5, 8),
                ColumnSpacing = 0,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                }
            };
            // These attached properties feed the LongPressEffect added below: a short click and a
            // long press each invoke a command on this control, with the row's item ("." binding)
            // as parameter.
            grid.SetBinding(LongPressEffect.ClickCommandProperty, new Binding("Clicked", source: this));
            grid.SetBinding(LongPressEffect.ClickCommandParameterProperty, new Binding("."));
            grid.SetBinding(LongPressEffect.LongPressCommandProperty, new Binding("LongPressed", source: this));
            grid.SetBinding(LongPressEffect.LongPressCommandParameterProperty, new Binding("."));
            // The minimum height follows the list's RowHeight, and the auto-sized rows still let a
            // long description grow the row beyond it.
            grid.SetBinding(VisualElement.MinimumHeightRequestProperty, new Binding("RowHeight", source: optionSelectlist));
            grid.Effects.Add(new LongPressEffect());

            // option title
            var titleLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            titleLabel.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "Label{0:S}"));
            // Font size and colour are dynamic resources, so rows follow later changes to those
            // resource values without being rebuilt.
            titleLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
            titleLabel.SetBinding(Label.TextProperty, new Binding("Option"));
            titleLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
            grid.Add(titleLabel, 0, 0);

            // exclusive selection
            var radioLayout = new StackLayout
            {
                Padding = new Thickness(0),
                InputTransparent = true,
                Spacing = 0,
                Margin = DeviceInfo.Platform == DevicePlatform.MacCatalyst ? new Thickness(0, 0, 15, 0) : default
            };
            // The radio layout shows only for items with IsExclusive true. The checkbox layout
            // uses the same value through the Inverter converter, and both layouts are
            // input-transparent so taps reach the grid's effect.
            radioLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExclusive", BindingMode.OneWay));

            var radioButton = new DrawnRadioButton
            {
                HeightRequest = 25,
                WidthRequest = 26,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            radioButton.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey"));
            radioButton.SetDynamicResource(DrawnRadioButton.CheckedColorProperty, "SwitchCheckedColor");
            // TwoWay, so a change of the drawn checked state is written back to the item's
            // IsCheckVisible, and item changes redraw it.
            radioButton.SetBinding(DrawnRadioButton.IsCheckedProperty, new Binding("IsCheckVisible", BindingMode.TwoWay));
            // Hidden through the Inverter converter while the item's IsContextMenuOpen drives the
            // delete label shown in the same cell.
            radioButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsContextMenuOpen", converter: inverter));
            radioButton.SetDynamicResource(DrawnRadioButton.UnCheckedColorProperty, "SwitchUnCheckedColor");
            // Arguments run Android, iOS, Windows, Mac Catalyst: on WinUI the stroke width is 2,
            // and on any other platform both values fall back to 0.
            radioButton.SetValue(DrawnRadioButton.SizeProperty, OnPlatformValue(4, 4, 4, 4));
            radioButton.SetValue(DrawnRadioButton.StrokeWidthProperty, OnPlatformValue(5d, 3d, 2d, 4d));
            radioLayout.Children.Add(radioButton);

            grid.Add(radioLayout, 1, 0);
            Grid.SetRowSpan(radioLayout, 2);

            // multiple selection
            var checkLayout = new StackLayout
            {
                Margin = new Thickness(0, 0, 3, 0),
                Padding = new Thickness(0),
                InputTransparent = true,
                Spacing = 0
            };
            checkLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExclusive", converter: inverter));

            // Height is 25 on Android and iOS, 28 on Windows and Mac Catalyst, and 0 on any other
            // platform.
            var checkBox = new CheckBox
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                InputTransparent = true,
                WidthRequest = 25,
                HeightRequest = OnPlatformValue(25d, 25d, 28d, 28d)
            };
            checkBox.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey"));
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsCheckVisible", BindingMode.TwoWay));
            checkBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsContextMenuOpen", converter: inverter));
            checkBox.SetDynamicResource(CheckBox.ColorProperty, "CheckedColor");
            checkLayout.Children.Add(checkBox);

            grid.Add(checkLayout, 1, 0);
            Grid.SetRowSpan(checkLayout, 2);

            // delete button
            var deleteLabel = new Label
            {
                Style = FindStaticResource("DeleteButton") as Style,
                Text = "\uE00B",
                VerticalTextAlignment = TextAlignment.Center
            };
            // The delete label takes the place of the selection indicator only while the item's
            // IsContextMenuOpen is true.
            deleteLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsContextMenuOpen"));

            var deleteTap = new TapGestureRecognizer();
            // A tap on the delete label hands the row's item to ItemDeletedInternal on this
            // control rather than on the item.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ItemDeletedInternal", source: this));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteLabel.GestureRecognizers.Add(deleteTap);

            grid.Add(deleteLabel, 1, 0);
            Grid.SetRowSpan(deleteLabel, 2);

            // option description
            var descriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            descriptionLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeSmall");
            // Row 1 stays empty for items whose IsDescriptionVisible is false, and since that row
            // is auto-sized it then takes no space.
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescriptionVisible"));
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("OptionDescription"));
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "OptionDescriptionColor");
            grid.Add(descriptionLabel, 0, 1);

            cell.View = grid;
            return cell;
        });
    }

    /// <summary>
    /// Looks in the control's own Resources first, so a local entry overrides an application-wide
    /// one. Returns null when neither holds the key or when no Application exists.
    /// </summary>
    private object FindStaticResource(string key)
    {
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;

        return Application.Current != null && Application.Current.Resources.TryGetValue(key, out value) ? value : null;
    }

    /// <summary>
    /// Compares DeviceInfo.Platform against the four platforms in turn and returns the matching
    /// argument. Any other platform gets default(T), which is 0 for the numeric values passed in
    /// this file.
    /// </summary>
    private static T OnPlatformValue<T>(T android, T iOS, T windows, T macCatalyst)
    {
        var platform = DeviceInfo.Platform;

        if (platform == DevicePlatform.Android)
            return android;
        if (platform == DevicePlatform.iOS)
            return iOS;
        if (platform == DevicePlatform.WinUI)
            return windows;
        if (platform == DevicePlatform.MacCatalyst)
            return macCatalyst;

        return default;
    }
}
