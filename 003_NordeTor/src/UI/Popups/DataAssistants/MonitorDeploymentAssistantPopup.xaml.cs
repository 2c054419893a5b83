/*
 * Builds in code a page that lets the user choose, for salinity and for barometric pressure,
 * between typing a constant value and picking a data file. InitializeComponent first fills the
 * page resources with two converters and a title style, then assembles a title bar, the two
 * measurement sections, and cancel and proceed buttons inside a scroll view. The controls read and
 * write binding paths such as ConstantSalinityValue, PickSalinityFileCommand and SaveCommand on
 * whatever BindingContext the page receives. Both measurements reuse the same two section
 * builders, so they get an identical layout.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Converters;
using NordeTor.UI.Behaviors;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.Effects;
using NordeTor.UI.Enums;
using NordeTor.UI.MarkupExtensions;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class PSCAssistantPopup : ContentPage
{
    private PopupTitleBar title;
    private StackLayout mainContent;

    /// <summary>
    /// Kept in fields so the section builders can pass them straight to bindings.
    /// InitializeComponent assigns them before it calls any builder, and that order matters because
    /// CreateErrorLabel and CreateDataFileSection read them.
    /// </summary>
    private IValueConverter stringValidation;
    private IValueConverter inverter;
    /// <summary>
    /// Given to the data-file title labels. Its font size comes from FindResource, so that key must
    /// be in the page or application resources before this style is built.
    /// </summary>
    private Style labelTitleStyle;

    /// <summary>
    /// Resources is assigned before the first FindResource call, so lookups see this page's
    /// dictionary first. The salinity block is wrapped in an extra layout so that IsSalinityVisible
    /// can hide its constant row, its file row and its underline together. The barometric block has
    /// no such wrapper.
    /// </summary>
    private void InitializeComponent()
    {
        stringValidation = new StringToVisibilityConverter();
        inverter = new NegateBooleanConverter();
        labelTitleStyle = new Style(typeof(Label));

        var resources = new ResourceDictionary();
        Resources = resources;
        resources.Add("stringValidation", stringValidation);
        resources.Add("Inverter", inverter);
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = FindResource("FontSizeLarge") });
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
        labelTitleStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 10, 0, 0) });
        resources.Add("LabelTitle", labelTitleStyle);

        SetValue(SafeAreaEdgesProperty, new SafeAreaEdgesTypeConverter().ConvertFromInvariantString("All"));
        SetDynamicResource(VisualElement.BackgroundColorProperty, "TranslucentBlack");

        title = new PopupTitleBar
        {
            HeightRequest = 44,
            VerticalOptions = LayoutOptions.Fill
        };
        title.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        title.SetValue(PopupTitleBar.IsRightButtonVisibleProperty, true);
        title.SetBinding(PopupTitleBar.RightButtonCommandProperty, new Binding("CancelCommand"));
        title.SetValue(PopupTitleBar.RightButtonImageProperty, "\uE009");
        title.SetValue(PopupTitleBar.TextProperty, Translate("PSCompensationAssistanLabel"));

        mainContent = new StackLayout { Spacing = 0 };
        ApplyStyle(mainContent, "PopupViewContentStyle");

        var salinitySection = new StackLayout { Spacing = 5 };
        salinitySection.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSalinityVisible"));
        salinitySection.Children.Add(CreateConstantValueSection(
            "isConstantSalinityUsed",
            "ShouldUseConstantSalinityValue",
            "UseConstSalinityMessage",
            "MeasurementTypePracticalSalinity",
            "ConstantSalinityValueEntry",
            "ConstantSalinityValue",
            "SalinityUnit",
            "ConstSalinityError",
            Salinity_Entry_TextChanged));
        salinitySection.Children.Add(CreateDataFileSection(
            "ShouldUseConstantSalinityValue",
            "SalinityDataFileTitle",
            "salinityDataFile-info",
            "SalinityDataFileInfoTappedCommand",
            "PickSalinityFileCommand",
            "PickedSalinityDataFileName",
            "PickedSalinityFileError"));
        salinitySection.Children.Add(CreateUnderLine());
        mainContent.Children.Add(salinitySection);

        mainContent.Children.Add(CreateConstantValueSection(
            "isConstantBaroUsed",
            "ShouldUseConstantBaroValue",
            "UseConstBaroPressureMessage",
            "MeasurementTypeBarometricPressure",
            "ConstantBaroValueEntry",
            "ConstantBaroPressureValue",
            "BaroPressureUnit",
            "ConstBaroPressureError",
            Baro_Entry_TextChanged));
        mainContent.Children.Add(CreateDataFileSection(
            "ShouldUseConstantBaroValue",
            "BaroDataFileTitle",
            "baroDataFile-info",
            "BaroDataFileInfoTappedCommand",
            "PickBaroFileCommand",
            "PickedBaroDataFileName",
            "PickedBaroFileError"));

        var buttons = new StackLayout
        {
            Margin = new Thickness(0),
            Padding = (Thickness)FindResource("ButtonPadding"),
            Orientation = StackOrientation.Horizontal,
            Spacing = (double)FindResource("ButtonSpacing"),
            VerticalOptions = LayoutOptions.End
        };
        ApplyStyle(buttons, "PopupViewContentStyle");

        var cancelButton = new Button
        {
            AutomationId = "BtnCancelAssistant",
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
        cancelButton.SetDynamicResource(VisualElement.StyleProperty, "CancelButtonStyle");
        cancelButton.SetValue(Button.TextProperty, Translate("ButtonNameCancel"));
        buttons.Children.Add(cancelButton);

        var proceedButton = new Button
        {
            AutomationId = "BtnProceedAssistant",
            HorizontalOptions = LayoutOptions.FillAndExpand
        };
        proceedButton.SetBinding(Button.CommandProperty, new Binding("SaveCommand"));
        proceedButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
        proceedButton.SetValue(Button.TextProperty, Translate("ButtonNameProceed"));
        buttons.Children.Add(proceedButton);

        mainContent.Children.Add(buttons);

        var layout = new StackLayout { Spacing = 5 };
        ApplyStyle(layout, "PopupLayoutStyle");
        layout.Children.Add(title);
        layout.Children.Add(mainContent);

        Content = new ScrollView { Content = layout };
    }

    /// <summary>
    /// The single flag path drives three bindings: the checkbox state, whether the entry is
    /// enabled, and whether the value row is visible. Clearing the checkbox therefore hides the
    /// typed value and disables its entry.
    /// </summary>
    private StackLayout CreateConstantValueSection(
        string checkBoxId,
        string flagPath,
        string messageKey,
        string measurementKey,
        string entryId,
        string valuePath,
        string unitPath,
        string errorPath,
        EventHandler<TextChangedEventArgs> textChanged)
    {
        var checkBox = new CheckBox
        {
            AutomationId = checkBoxId,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Center
        };
        checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(flagPath));
        checkBox.SetDynamicResource(CheckBox.ColorProperty, "CheckedColor");

        var checkBoxRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };
        checkBoxRow.Children.Add(checkBox);
        checkBoxRow.Children.Add(CreateTranslatedLabel(messageKey));

        var entry = new Entry
        {
            AutomationId = entryId,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            Keyboard = Keyboard.Default
        };
        // The entry keeps the default keyboard, and the effect property then requests a
        // numbers-and-punctuation layout.
        entry.SetValue(KeyBoardTypeEffect.KeyBoardTypeProperty, KeyBoardType.NumbersAndPunctuation);
        entry.SetBinding(VisualElement.IsEnabledProperty, new Binding(flagPath));
        // The handler is subscribed before the Text binding is set, so it also receives text that
        // arrives from the bound value, not only typed input.
        entry.TextChanged += textChanged;
        entry.SetBinding(Entry.TextProperty, new Binding(valuePath));
        entry.Behaviors.Add(new NumericValidationBehavior());

        var entryStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
        entryStack.Children.Add(entry);
        entryStack.Children.Add(CreateUnderLine());

        var unitLabel = new Label { VerticalOptions = LayoutOptions.Center };
        unitLabel.SetBinding(Label.TextProperty, new Binding(unitPath));

        var valueRow = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 5 };
        ApplyStyle(valueRow, "EndToEndStackLayoutStyle");
        valueRow.SetBinding(VisualElement.IsVisibleProperty, new Binding(flagPath));
        valueRow.Children.Add(CreateTranslatedLabel(measurementKey));
        valueRow.Children.Add(entryStack);
        valueRow.Children.Add(unitLabel);

        var section = new StackLayout { Spacing = 5 };
        section.Children.Add(checkBoxRow);
        section.Children.Add(valueRow);
        section.Children.Add(CreateErrorLabel(errorPath));
        return section;
    }

    /// <summary>
    /// The section is bound to the same flag as the constant-value row, but through the inverter.
    /// When the flag is false, the file picker is shown and the typed-value row is hidden, and when
    /// it is true the reverse holds.
    /// </summary>
    private StackLayout CreateDataFileSection(
        string flagPath,
        string titleKey,
        string infoId,
        string infoCommandPath,
        string pickCommandPath,
        string fileNamePath,
        string errorPath)
    {
        var titleLabel = new Label { Style = labelTitleStyle };
        titleLabel.SetValue(Label.TextProperty, Translate(titleKey));

        var infoTap = new TapGestureRecognizer();
        infoTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(infoCommandPath));

        var infoLabel = new Label
        {
            Text = "ⓘ",
            FontSize = 20,
            AutomationId = infoId
        };
        infoLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        infoLabel.GestureRecognizers.Add(infoTap);

        var header = new StackLayout { Spacing = 5, Orientation = StackOrientation.Horizontal };
        ApplyStyle(header, "EndToEndStackLayoutStyle");
        header.Children.Add(titleLabel);
        header.Children.Add(infoLabel);

        var pickButton = new Button
        {
            AutomationId = "pickFilebutton",
            HorizontalOptions = LayoutOptions.Fill,
            Padding = new Thickness(10, 0)
        };
        // Column 0 is sized Auto to fit the button, and column 1 is Star, so the file name takes
        // the remaining width.
        Grid.SetColumn(pickButton, 0);
        pickButton.SetValue(Button.TextProperty, Translate("ButtonNameChoose"));
        pickButton.SetBinding(Button.CommandProperty, new Binding(pickCommandPath));
        pickButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");

        var fileNameLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            FontAttributes = FontAttributes.Italic
        };
        Grid.SetColumn(fileNameLabel, 1);
        fileNameLabel.SetBinding(Label.TextProperty, new Binding(fileNamePath));
        fileNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");

        var fileRow = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(GridLength.Star)
            },
            ColumnSpacing = 5
        };
        fileRow.Children.Add(pickButton);
        fileRow.Children.Add(fileNameLabel);

        var section = new StackLayout { Spacing = 5 };
        ApplyStyle(section, "EndToEndStackLayoutStyle");
        section.SetBinding(VisualElement.IsVisibleProperty, new Binding(flagPath, converter: inverter));
        section.Children.Add(header);
        section.Children.Add(fileRow);
        section.Children.Add(CreateErrorLabel(errorPath));
        return section;
    }

    private static Label CreateTranslatedLabel(string key)
    {
        var label = new Label { VerticalOptions = LayoutOptions.CenterAndExpand };
        label.SetValue(Label.TextProperty, Translate(key));
        return label;
    }

    /// <summary>
    /// The text and the visibility both bind to the same error path, and the visibility goes
    /// through the stringValidation converter.
    /// </summary>
    private Label CreateErrorLabel(string errorPath)
    {
        var label = new Label
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            Margin = new Thickness(8, 0)
        };
        label.SetBinding(Label.TextProperty, new Binding(errorPath));
        label.SetBinding(VisualElement.IsVisibleProperty, new Binding(errorPath, converter: stringValidation));
        label.SetDynamicResource(Label.FontSizeProperty, "FontSizeMedium");
        label.SetDynamicResource(Label.TextColorProperty, "RedColor");
        return label;
    }

    private AnimatedBorder CreateUnderLine()
    {
        var underLine = new AnimatedBorder();
        ApplyStyle(underLine, "UnderLineStyle");
        return underLine;
    }

    /// <summary>
    /// If the key is in neither dictionary, FindResource returns null and the style is set to null.
    /// </summary>
    private void ApplyStyle(BindableObject target, string key)
    {
        target.SetValue(VisualElement.StyleProperty, FindResource(key));
    }

    /// <summary>
    /// Page resources are searched first, so a key defined here shadows the one in the application
    /// resources. A missing key returns null, so the casts on ButtonPadding and ButtonSpacing in
    /// InitializeComponent need those keys to exist.
    /// </summary>
    private object FindResource(string key)
    {
        if (Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }

    /// <summary>
    /// Runs the translation markup extension directly with no service provider and returns its
    /// result as an object, which is then assigned to text properties.
    /// </summary>
    private static object Translate(string key) =>
        ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
}
