/*
 * Builds the parser settings popup in code: a title bar with a cancel button, then three selector
 * rows for time zone, data column and unit, then a done button. On each row, a combo box for other
 * platforms and a flyout picker for iOS sit in the same grid cell and bind to the same view model
 * paths, so only one of them shows. An error label under each row appears while its bound error
 * flag is set.
 */
namespace NordeTor.UI.Popups.DataAssistants;

using System.Linq;
using CommunityToolkit.Maui.Core;
using Controls;
using Controls.Components;
using MarkupExtensions;
using Mopups.Services;
using Syncfusion.Maui.Inputs;

/// <summary> Parser settings screen for extracting columns from a CSV file and importing data for
/// the data assistants.</summary>
public partial class ParseCSVFileForDataAssistantPopup : BasePopupPage
{
    #region Secondary Types

    #endregion 
    
    #region Fields/Properties

    private PopupTitleBar title;
    /// <summary>
    /// Kept as a field so its selection and dropdown events reach TimezoneCombo_OnSelectionChanged
    /// and TimezoneCombo_DropdownOpened.
    /// </summary>
    private SfComboBox TimezoneCombo;

    /// <summary>
    /// Row of the time zone list: the option's text, bold while selected.
    /// </summary>
    private sealed class TimezoneItemTemplate
    {
        internal ParseCSVFileForDataAssistantPopup root;

        /// <summary>
        /// The DataTemplate calls this factory for each row, so every row gets its own new
        /// OptionLabelTemplate.
        /// </summary>
        internal object LoadDataTemplate() => new OptionLabelTemplate().LoadDataTemplate();
    }

    /// <summary>
    /// Row of the data column list: the option's text, bold while selected.
    /// </summary>
    private sealed class DataColumnItemTemplate
    {
        internal ParseCSVFileForDataAssistantPopup root;

        internal object LoadDataTemplate() => new OptionLabelTemplate().LoadDataTemplate();
    }
    
    #endregion
    
    #region Construction
    
    #endregion 

    #region Layout

    /// <summary> Builds the popup layout: title bar, time zone, data column and unit selectors
    /// with their error messages, and the done button. </summary>
    private void InitializeComponent()
    {
        var isIOS = DeviceInfo.Platform == DevicePlatform.iOS;

        var mainGrid = new Grid
        {
            RowDefinitions = { new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Star) },
            ColumnDefinitions = { new ColumnDefinition(GridLength.Star) },
            Margin = DeviceInfo.Platform == DevicePlatform.WinUI ? new Thickness(0, 20, 0, 10) : new Thickness(0, 10)
        };

        title = new PopupTitleBar
        {
            HeightRequest = 44,
            VerticalOptions = LayoutOptions.Fill
        };
        title.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        title.SetValue(PopupTitleBar.IsRightButtonVisibleProperty, true);
        title.SetBinding(PopupTitleBar.RightButtonCommandProperty, "CancelCommand");
        title.SetValue(PopupTitleBar.RightButtonImageProperty, "\uE009");
        SetTranslatedValue(title, PopupTitleBar.TextProperty, "ParseCSVFileTitle");
        AddToGrid(mainGrid, title, 0);

        var contentGrid = new Grid
        {
            ColumnDefinitions = { new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star) },
            Padding = new Thickness(10, 5),
            RowSpacing = 5,
            ColumnSpacing = 5
        };
        for (var row = 0; row < 10; row++)
            contentGrid.RowDefinitions.Add(new RowDefinition(GridLength.Auto));

        var timezoneLabel = new Label();
        SetTranslatedValue(timezoneLabel, Label.TextProperty, "SelectTimeZoneCSVFile");
        AddToGrid(contentGrid, timezoneLabel, 0);

        TimezoneCombo = new SfComboBox
        {
            IsVisible = !isIOS,
            AutomationId = "timezoneSelect",
            DisplayMemberPath = "Option",
            Style = FindStaticResource<Style>("ComboBoxStyle"),
            HeightRequest = 50,
            ItemTemplate = new DataTemplate(new TimezoneItemTemplate { root = this }.LoadDataTemplate)
        };
        TimezoneCombo.SelectionChanged += TimezoneCombo_OnSelectionChanged;
        TimezoneCombo.SetBinding(SfComboBox.SelectedItemProperty, "SelectedTimezone");
        TimezoneCombo.DropdownOpened += TimezoneCombo_DropdownOpened;
        TimezoneCombo.SetBinding(SfComboBox.ItemsSourceProperty, "Timezones");
        TimezoneCombo.SetValue(SfComboBox.SelectedDropDownItemTextStyleProperty, CreateSelectedItemTextStyle());
        AddToGrid(contentGrid, TimezoneCombo, 1, 2);

        AddToGrid(contentGrid, CreateFlyoutPicker(isIOS, "Timezones", "SelectedTimezone", "timezoneSelectPicker"), 1, 2);
        AddToGrid(contentGrid, CreateErrorLabel("IsTimezoneError"), 2, 2);

        var dataColumnLabel = new Label();
        dataColumnLabel.SetBinding(Label.TextProperty, "SelectDataColumnName");
        AddToGrid(contentGrid, dataColumnLabel, 3);

        var dataColumnCombo = new SfComboBox
        {
            IsVisible = !isIOS,
            AutomationId = "dataColumnSelect",
            DisplayMemberPath = "Option",
            HeightRequest = 50,
            Style = FindStaticResource<Style>("ComboBoxStyle"),
            ItemTemplate = new DataTemplate(new DataColumnItemTemplate { root = this }.LoadDataTemplate)
        };
        dataColumnCombo.SetBinding(SfComboBox.SelectedItemProperty, "SelectedDataColumn");
        dataColumnCombo.DropdownOpened += OnComboboxOpened;
        dataColumnCombo.SelectionChanged += DropDownListBase_OnSelectionChanged;
        dataColumnCombo.SetBinding(SfComboBox.ItemsSourceProperty, "DataColumnsInFile");
        dataColumnCombo.SetValue(SfComboBox.SelectedDropDownItemTextStyleProperty, CreateSelectedItemTextStyle());
        AddToGrid(contentGrid, dataColumnCombo, 4, 2);

        AddToGrid(contentGrid, CreateFlyoutPicker(isIOS, "DataColumnsInFile", "SelectedDataColumn", "dataColumnSelectPicker"), 4, 2);
        AddToGrid(contentGrid, CreateErrorLabel("IsDataColumnError"), 5, 2);

        var unitLabel = new Label();
        unitLabel.SetBinding(Label.TextProperty, "SelectUnitName");
        AddToGrid(contentGrid, unitLabel, 6);

        var unitCombo = new SfComboBox
        {
            IsVisible = !isIOS,
            HeightRequest = 50,
            AutomationId = "unitSelect",
            DisplayMemberPath = "Option",
            Style = FindStaticResource<Style>("ComboBoxStyle")
        };
        unitCombo.SetBinding(SfComboBox.SelectedItemProperty, "SelectedUnit");
        unitCombo.SetBinding(SfComboBox.ItemsSourceProperty, "AvailableUnits");
        unitCombo.SetValue(SfComboBox.SelectedDropDownItemTextStyleProperty, CreateSelectedItemTextStyle());
        AddToGrid(contentGrid, unitCombo, 7, 2);

        AddToGrid(contentGrid, CreateFlyoutPicker(isIOS, "AvailableUnits", "SelectedUnit", "unitSelectPicker"), 7, 2);
        AddToGrid(contentGrid, CreateErrorLabel("IsUnitsError"), 8, 2);

        var doneButton = new Button
        {
            Padding = new Thickness(10, 0),
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        doneButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
        SetTranslatedValue(doneButton, Button.TextProperty, "ButtonNameDone");
        doneButton.SetBinding(Button.CommandProperty, "DoneClickedCommand");
        AddToGrid(contentGrid, doneButton, 9, 2);

        AddToGrid(mainGrid, contentGrid, 1);

        Content = mainGrid;
    }

    /// <summary> Places a view in the given grid row, spanning the given number of columns. </summary>
    private static void AddToGrid(Grid grid, View view, int row, int columnSpan = 1)
    {
        // No column is set, so the view stays in column 0. For example, row 4 with span 2 covers
        // both the label column and the star column.
        Grid.SetRow(view, row);
        Grid.SetColumnSpan(view, columnSpan);
        grid.Children.Add(view);
    }

    /// <summary> Creates the bold, primary-colored text style for the selected combo box item. </summary>
    private static DropDownTextStyle CreateSelectedItemTextStyle()
    {
        var textStyle = new DropDownTextStyle { FontAttributes = FontAttributes.Bold };
        textStyle.SetDynamicResource(DropDownTextStyle.TextColorProperty, "PrimaryColor");
        return textStyle;
    }

    /// <summary> Creates the flyout picker used in place of a combo box on iOS. </summary>
    private static FlyoutPicker CreateFlyoutPicker(bool isVisible, string itemsSourcePath, string selectedItemPath, string automationId)
    {
        // Callers pass isIOS here, so the picker is visible exactly when the matching combo box is
        // hidden.
        var picker = new FlyoutPicker
        {
            IsVisible = isVisible,
            HeightRequest = 50
        };
        picker.SetBinding(FlyoutPicker.ItemsSourceProperty, itemsSourcePath);
        // The binding is explicitly TwoWay so a choice in the picker writes back to the same view
        // model property the combo box uses.
        picker.SetBinding(FlyoutPicker.SelectedItemProperty, new Binding(selectedItemPath, BindingMode.TwoWay));
        picker.SetValue(FlyoutPicker.DisplayMemberPathProperty, "Option");
        picker.AutomationId = automationId;
        return picker;
    }

    /// <summary> Creates the red selection error message shown while the bound flag is set. </summary>
    private static Label CreateErrorLabel(string isVisiblePath)
    {
        var label = new Label();
        label.SetDynamicResource(Label.FontSizeProperty, "FontSizeMedium");
        label.SetDynamicResource(Label.TextColorProperty, "RedColor");
        SetTranslatedValue(label, Label.TextProperty, "PickerSelectionErrorMessage");
        label.SetBinding(VisualElement.IsVisibleProperty, isVisiblePath);
        return label;
    }

    /// <summary> Applies the translated text for the given key to a property. </summary>
    private static void SetTranslatedValue(BindableObject target, BindableProperty property, string key)
    {
        // The extension gets a null service provider. It may return a binding, which is attached
        // so the text can follow language changes, or a plain value, which is set directly.
        var value = ((Microsoft.Maui.Controls.Xaml.IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null!);
        if (value is BindingBase binding)
            target.SetBinding(property, binding);
        else
            target.SetValue(property, value);
    }

    /// <summary> Looks up a resource in the page resources, then in the application resources. </summary>
    private T? FindStaticResource<T>(string key) where T : class
    {
        // The page resources are checked first and the application resources only on a miss. A
        // missing Application.Current or key gives null, and so does a value that is not a T.
        if (Resources.TryGetValue(key, out var value) || Application.Current?.Resources.TryGetValue(key, out value) == true)
            return value as T;
        return null;
    }

    #endregion

    #region Methods

    #endregion

    #region EventHandlers

    #endregion
}
