/*
 * Builds the water parameters popup in code as one scrollable stack: a title, a reference water
 * level entry with unit choices, a reference time row, water density presets with a manual entry,
 * density units, and Cancel and Save buttons. The three option lists are BindableLayouts, and
 * their rows come from template methods. The reference time row is shown only when
 * ConfigViewCellViewModel.IsHoboFileViewMode is true at construction. The two numeric entries each
 * get an underline, hidden on WinUI, and an error label driven by view model flags.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Converters;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Behaviors;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Effects;
using NordeTor.UI.Enums;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups;

public partial class WaterParametersPopup : ContentPage
{
    private PopupTitleBar title;
    /// <summary>
    /// Holds the title, the content and the buttons, and is the ScrollView's content.
    /// </summary>
    private StackLayout waterParameterView;
    private Label LabelInfoIcon;
    private Label waterLeveldesc;
    /// <summary>
    /// Bound to ReferenceWaterLevelValue, with both a TextChanged handler and a
    /// NumericValidationBehavior attached.
    /// </summary>
    private Entry waterLevel;
    private StackLayout optionsSelectUnits;
    private StackLayout optionSelectDensity;
    /// <summary>
    /// Enabled only while IsManualWaterDensity is true; its radio button binds that same flag
    /// TwoWay.
    /// </summary>
    private Entry manualEntry;
    private StackLayout optionsSelectWaterDensityUnits;

    /// <summary>
    /// Builds the whole view in code. The resource dictionary is set before any StaticResource
    /// call, so "LabelTitle" and the radio button style are found locally.
    /// </summary>
    private void InitializeComponent()
    {
        bool isWinUI = DeviceInfo.Platform == DevicePlatform.WinUI;

        var labelTitleStyle = new Style(typeof(Label));
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = StaticResource("FontSizeLarge") });
        labelTitleStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
        labelTitleStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0, 10, 0, 0) });

        var radioButtonStyle = new Style(typeof(DrawnRadioButton));
        radioButtonStyle.Setters.Add(new Setter { Property = DrawnRadioButton.SizeProperty, Value = 4 });
        radioButtonStyle.Setters.Add(new Setter { Property = DrawnRadioButton.StrokeWidthProperty, Value = 4d });

        var resources = new ResourceDictionary();
        resources.Add("LabelTitle", labelTitleStyle);
        resources.Add(radioButtonStyle);
        Resources = resources;

        SetValue(ContentPage.SafeAreaEdgesProperty, new SafeAreaEdgesTypeConverter().ConvertFromInvariantString("All"));
        SetDynamicResource(VisualElement.BackgroundColorProperty, "TranslucentBlack");

        var scrollView = new ScrollView { Orientation = ScrollOrientation.Vertical };

        waterParameterView = new StackLayout();
        waterParameterView.SetValue(VisualElement.StyleProperty, StaticResource("PopupLayoutStyle"));

        title = new PopupTitleBar { HeightRequest = 44, VerticalOptions = LayoutOptions.Fill };
        title.SetDynamicResource(VisualElement.BackgroundColorProperty, "WhiteColor");
        title.SetValue(PopupTitleBar.TextProperty, Translate("LabelWaterParameter"));
        waterParameterView.Children.Add(title);

        var contentLayout = new StackLayout { Spacing = 0 };
        contentLayout.SetValue(VisualElement.StyleProperty, StaticResource("PopupViewContentStyle"));

        // Reference water level
        var waterLevelSection = new StackLayout { Spacing = 5 };

        var referenceWaterLevelLabel = new Label { Style = labelTitleStyle, VerticalOptions = LayoutOptions.Center };
        referenceWaterLevelLabel.SetValue(Label.TextProperty, Translate("LabelReferenceWaterLevel"));
        waterLevelSection.Children.Add(referenceWaterLevelLabel);

        var waterLevelRow = new StackLayout
        {
            Margin = new Thickness(8, 2),
            HorizontalOptions = LayoutOptions.Fill,
            Orientation = StackOrientation.Horizontal,
            Spacing = 5,
            VerticalOptions = LayoutOptions.Center
        };

        var waterLevelLabel = new Label { VerticalOptions = LayoutOptions.Center };
        waterLevelLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
        waterLevelLabel.SetValue(Label.TextProperty, Translate("LabelWaterLevel"));
        waterLevelRow.Children.Add(waterLevelLabel);

        var waterLevelInput = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical,
            VerticalOptions = LayoutOptions.Center
        };

        waterLevel = new Entry { AutomationId = "ReferenceWaterLevelEntry" };
        waterLevel.SetValue(KeyBoardTypeEffect.KeyBoardTypeProperty, KeyBoardType.NumbersAndPunctuation);
        waterLevel.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
        waterLevel.HorizontalOptions = LayoutOptions.FillAndExpand;
        waterLevel.Keyboard = Keyboard.Default;
        waterLevel.TextChanged += WateLevel_Entry_TextChanged;
        waterLevel.SetBinding(Entry.TextProperty, new Binding("ReferenceWaterLevelValue"));
        waterLevel.VerticalOptions = LayoutOptions.FillAndExpand;
        waterLevel.Behaviors.Add(new NumericValidationBehavior());
        waterLevelInput.Children.Add(waterLevel);
        waterLevelInput.Children.Add(CreateEntryUnderline(isWinUI));
        waterLevelInput.Children.Add(CreateErrorLabel("WaterLevelErrorMessage", "IsWaterLevelError"));
        waterLevelRow.Children.Add(waterLevelInput);

        var waterLevelSuffix = new Label { VerticalOptions = LayoutOptions.Center };
        waterLevelSuffix.SetBinding(Label.TextProperty, new Binding("ReferenceWaterLevelSuffix"));
        waterLevelRow.Children.Add(waterLevelSuffix);

        LabelInfoIcon = new Label
        {
            Margin = new Thickness(0, 0, 10, 0),
            AutomationId = "LabelWaterParameterInfo",
            FontAttributes = FontAttributes.Bold,
            FontSize = 25,
            HorizontalOptions = LayoutOptions.End,
            HorizontalTextAlignment = TextAlignment.Center,
            Text = "ⓘ",
            VerticalOptions = LayoutOptions.CenterAndExpand,
            VerticalTextAlignment = TextAlignment.Center
        };
        LabelInfoIcon.SetDynamicResource(VisualElement.BackgroundColorProperty, "TransparentColor");
        LabelInfoIcon.SetDynamicResource(Label.TextColorProperty, "RightArrowColor");
        var infoTap = new TapGestureRecognizer();
        infoTap.Tapped += OnWaterParameterInfoapped;
        LabelInfoIcon.GestureRecognizers.Add(infoTap);
        waterLevelRow.Children.Add(LabelInfoIcon);
        waterLevelSection.Children.Add(waterLevelRow);

        waterLeveldesc = new Label
        {
            Margin = DeviceInfo.Platform == DevicePlatform.MacCatalyst ? new Thickness(8, 0, 0, 0) : new Thickness(8, 0)
        };
        waterLeveldesc.SetDynamicResource(Label.FontSizeProperty, "FontSizeSmall");
        waterLeveldesc.SetValue(Label.TextProperty, Translate("LabelThisreferenceWaterLevelAssociatedFirstLoggerdata"));
        waterLevelSection.Children.Add(waterLeveldesc);
        contentLayout.Children.Add(waterLevelSection);

        // Reference water level unit
        var waterLevelUnitLabel = new Label { Style = labelTitleStyle, VerticalOptions = LayoutOptions.CenterAndExpand };
        waterLevelUnitLabel.SetValue(Label.TextProperty, Translate("LabelReferenceWaterLevelUnit"));
        contentLayout.Children.Add(waterLevelUnitLabel);

        optionsSelectUnits = new StackLayout { Margin = new Thickness(8, 2) };
        optionsSelectUnits.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ReferenceWaterLevelUnits"));
        BindableLayout.SetItemTemplate(optionsSelectUnits, new DataTemplate(LoadReferenceWaterLevelUnitTemplate));
        contentLayout.Children.Add(optionsSelectUnits);

        // Reference time
        var referenceTimeRow = new StackLayout
        {
            IsVisible = ConfigViewCellViewModel.IsHoboFileViewMode,
            Orientation = StackOrientation.Horizontal
        };
        var referenceTimeTap = new TapGestureRecognizer();
        referenceTimeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("SelectReferenceTimeCommand"));
        referenceTimeRow.GestureRecognizers.Add(referenceTimeTap);

        var referenceTimeText = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand };
        var referenceTimeTitle = new Label { Style = labelTitleStyle };
        referenceTimeTitle.SetValue(Label.TextProperty, Translate("TitleReferenceTime"));
        referenceTimeTitle.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        referenceTimeText.Children.Add(referenceTimeTitle);

        var referenceTimeValue = new Label { Margin = new Thickness(8, 2) };
        referenceTimeValue.SetBinding(Label.TextProperty, new Binding("ReferenceTime"));
        referenceTimeText.Children.Add(referenceTimeValue);
        referenceTimeRow.Children.Add(referenceTimeText);

        var referenceTimeArrow = new Label
        {
            Margin = new Thickness(10, 0),
            HorizontalOptions = LayoutOptions.End,
            Text = "❯",
            VerticalOptions = LayoutOptions.Center
        };
        referenceTimeRow.Children.Add(referenceTimeArrow);
        contentLayout.Children.Add(referenceTimeRow);

        // Water density
        var waterDensityLabel = new Label { Style = labelTitleStyle };
        waterDensityLabel.SetValue(Label.TextProperty, Translate("LabelWaterDensity"));
        contentLayout.Children.Add(waterDensityLabel);

        optionSelectDensity = new StackLayout { Margin = new Thickness(8, 2) };
        optionSelectDensity.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("WaterDensities"));
        BindableLayout.SetItemTemplate(optionSelectDensity, new DataTemplate(LoadWaterDensityTemplate));
        contentLayout.Children.Add(optionSelectDensity);

        var manualDensityRow = new StackLayout
        {
            Margin = new Thickness(5),
            Padding = new Thickness(8, 0, 10, 0),
            HorizontalOptions = LayoutOptions.Fill,
            Orientation = StackOrientation.Horizontal,
            Spacing = 5
        };

        var manualInputLabel = new Label { IsVisible = !isWinUI };
        manualInputLabel.FontSize = (double)StaticResource("FontSizeLarge")!;
        manualInputLabel.SetValue(Label.TextProperty, Translate("LabelManualInput"));
        manualInputLabel.VerticalOptions = LayoutOptions.Start;
        var manualInputTap = new TapGestureRecognizer();
        manualInputTap.Tapped += ManualInput_TapGestureRecognizer_Tapped;
        manualInputLabel.GestureRecognizers.Add(manualInputTap);
        manualDensityRow.Children.Add(manualInputLabel);

        var manualInputButton = new Button
        {
            IsVisible = isWinUI,
            AutomationId = "ManualInput",
            BorderWidth = 0,
            BackgroundColor = Colors.Transparent
        };
        manualInputButton.FontSize = (double)StaticResource("FontSizeLarge")!;
        manualInputButton.SetValue(Button.TextProperty, Translate("LabelManualInput"));
        manualInputButton.VerticalOptions = LayoutOptions.CenterAndExpand;
        manualInputButton.Clicked += ManualInputButton_Clicked;
        manualDensityRow.Children.Add(manualInputButton);

        var manualDensityInput = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Vertical
        };

        manualEntry = new Entry { AutomationId = "WaterDensityEntry" };
        manualEntry.SetValue(KeyBoardTypeEffect.KeyBoardTypeProperty, KeyBoardType.NumbersAndPunctuation);
        manualEntry.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
        manualEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsManualWaterDensity"));
        manualEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
        manualEntry.TextChanged += manualEntry_TextChanged;
        manualEntry.Keyboard = Keyboard.Default;
        manualEntry.SetBinding(Entry.TextProperty, new Binding("WaterDensityValue"));
        manualEntry.VerticalOptions = LayoutOptions.Fill;
        manualEntry.Behaviors.Add(new NumericValidationBehavior());
        manualDensityInput.Children.Add(manualEntry);
        manualDensityInput.Children.Add(CreateEntryUnderline(isWinUI));
        manualDensityInput.Children.Add(CreateErrorLabel("WaterDensityErrorMessage", "IsWaterDensityError"));
        manualDensityRow.Children.Add(manualDensityInput);

        var waterDensitySuffix = new Label { VerticalOptions = LayoutOptions.Center };
        waterDensitySuffix.SetBinding(Label.TextProperty, new Binding("WaterDensitySuffix"));
        manualDensityRow.Children.Add(waterDensitySuffix);

        var manualDensityRadioButton = new DrawnRadioButton
        {
            Margin = new Thickness(0, 0, 0, 0),
            AutomationId = "ManualWaterDensity",
            WidthRequest = 25,
            HeightRequest = 25
        };
        manualDensityRadioButton.SetDynamicResource(DrawnRadioButton.CheckedColorProperty, "SwitchCheckedColor");
        manualDensityRadioButton.HorizontalOptions = LayoutOptions.End;
        manualDensityRadioButton.SetBinding(DrawnRadioButton.IsCheckedProperty, new Binding("IsManualWaterDensity", BindingMode.TwoWay));
        manualDensityRadioButton.SetDynamicResource(DrawnRadioButton.UnCheckedColorProperty, "SwitchUnCheckedColor");
        manualDensityRadioButton.VerticalOptions = LayoutOptions.End;
        var radioButtonTap = new TapGestureRecognizer();
        radioButtonTap.Tapped += OnManualWaterDensityRadioButtonTapped;
        manualDensityRadioButton.GestureRecognizers.Add(radioButtonTap);
        manualDensityRow.Children.Add(manualDensityRadioButton);
        contentLayout.Children.Add(manualDensityRow);

        var separator = new BoxView { Margin = new Thickness(8, 0), HeightRequest = 0.5 };
        separator.SetValue(VisualElement.StyleProperty, StaticResource("SeperatorStyle"));
        contentLayout.Children.Add(separator);

        // Water density unit
        var waterDensityUnitLabel = new Label { Style = labelTitleStyle };
        waterDensityUnitLabel.SetValue(Label.TextProperty, Translate("LabelWaterDensityUnits"));
        contentLayout.Children.Add(waterDensityUnitLabel);

        optionsSelectWaterDensityUnits = new StackLayout { Margin = new Thickness(8, 2) };
        optionsSelectWaterDensityUnits.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("WaterDensityUnits"));
        BindableLayout.SetItemTemplate(optionsSelectWaterDensityUnits, new DataTemplate(LoadWaterDensityUnitTemplate));
        contentLayout.Children.Add(optionsSelectWaterDensityUnits);
        waterParameterView.Children.Add(contentLayout);

        // Buttons
        var buttonsLayout = new StackLayout { Margin = new Thickness(0) };
        buttonsLayout.Padding = (Thickness)StaticResource("ButtonPadding")!;
        buttonsLayout.Orientation = StackOrientation.Horizontal;
        buttonsLayout.Spacing = (double)StaticResource("ButtonSpacing")!;
        buttonsLayout.SetValue(VisualElement.StyleProperty, StaticResource("PopupViewContentStyle"));
        buttonsLayout.VerticalOptions = LayoutOptions.End;

        var cancelButton = new Button { AutomationId = "BtnCancelCalibration" };
        cancelButton.SetBinding(Button.CommandProperty, new Binding("CancelCommand"));
        cancelButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        cancelButton.SetDynamicResource(VisualElement.StyleProperty, "CancelButtonStyle");
        cancelButton.SetValue(Button.TextProperty, Translate("ButtonNameCancel"));
        buttonsLayout.Children.Add(cancelButton);

        var saveButton = new Button { AutomationId = "BtnSaveCalibration" };
        saveButton.SetBinding(Button.CommandProperty, new Binding("SaveCommand"));
        saveButton.HorizontalOptions = LayoutOptions.FillAndExpand;
        saveButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
        saveButton.SetValue(Button.TextProperty, Translate("ButtonNameSave"));
        buttonsLayout.Children.Add(saveButton);
        waterParameterView.Children.Add(buttonsLayout);

        scrollView.Content = waterParameterView;
        Content = scrollView;
    }

    /// <summary>
    /// Builds one row of the reference water level units from ReferenceLevelUnitTemplate.
    /// </summary>
    object LoadReferenceWaterLevelUnitTemplate() => ReferenceLevelUnitTemplate.CreateContent();

    /// <summary>
    /// Builds one row of the water density units from CreateWaterDensityUnitTemplate.
    /// </summary>
    object LoadWaterDensityUnitTemplate() => CreateWaterDensityUnitTemplate().CreateContent();

    /// <summary>
    /// Builds one row of the preset water densities: the option's text and a radio button that
    /// shows IsCheckVisible; tapping the row selects that density.
    /// </summary>
    object LoadWaterDensityTemplate()
    {
        // Each built row gets a fresh recognizer, and the whole row, not only the radio button,
        // raises OnWaterDensitiesTapped.
        var tapGesture = new TapGestureRecognizer();
        tapGesture.Tapped += OnWaterDensitiesTapped;

        var optionLabel = new Label();
        optionLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
        // These paths resolve against the density item that BindableLayout sets as the row's
        // BindingContext.
        optionLabel.SetBinding(Label.TextProperty, "Option");
        optionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");

        var radioButton = new DrawnRadioButton
        {
            HeightRequest = 25,
            HorizontalOptions = LayoutOptions.EndAndExpand,
            WidthRequest = 26
        };
        // Uses the option text as the AutomationId, so rows with different options get different
        // ids.
        radioButton.SetBinding(Element.AutomationIdProperty, "Option");
        radioButton.SetDynamicResource(DrawnRadioButton.CheckedColorProperty, "SwitchCheckedColor");
        // TwoWay, so checking the button writes IsCheckVisible back to the item.
        radioButton.SetBinding(DrawnRadioButton.IsCheckedProperty, "IsCheckVisible", BindingMode.TwoWay);
        radioButton.SetDynamicResource(DrawnRadioButton.UnCheckedColorProperty, "SwitchUnCheckedColor");

        var optionRow = new StackLayout
        {
            Padding = new Thickness(5),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Horizontal
        };
        optionRow.Children.Add(optionLabel);
        optionRow.Children.Add(radioButton);

        var separator = new BoxView { HeightRequest = 0.5 };
        // Uses "as" here, so a missing style leaves the separator unstyled instead of throwing.
        separator.Style = StaticResource("SeperatorStyle") as Style;

        var itemLayout = new StackLayout { Spacing = 0 };
        itemLayout.GestureRecognizers.Add(tapGesture);
        itemLayout.Children.Add(optionRow);
        itemLayout.Children.Add(separator);

        return itemLayout;
    }

    /// <summary>
    /// On WinUI the underline is hidden, so only the entry itself shows there.
    /// </summary>
    static BoxView CreateEntryUnderline(bool isWinUI)
    {
        var underline = new BoxView
        {
            HeightRequest = 1,
            HorizontalOptions = LayoutOptions.Fill,
            IsVisible = !isWinUI
        };
        underline.SetDynamicResource(VisualElement.BackgroundColorProperty, "EntryPlaceHolderColor");
        return underline;
    }

    /// <summary>
    /// The label is shown only while the isErrorPath flag is true, for example "IsWaterLevelError";
    /// messagePath supplies its text.
    /// </summary>
    Label CreateErrorLabel(string messagePath, string isErrorPath)
    {
        var errorLabel = new Label { LineBreakMode = LineBreakMode.WordWrap };
        errorLabel.SetBinding(Label.TextProperty, new Binding(messagePath));
        errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(isErrorPath));
        errorLabel.SetValue(VisualElement.StyleProperty, StaticResource("LableErrorStyle"));
        return errorLabel;
    }

    /// <summary>
    /// ProvideValue gets no service provider here.
    /// </summary>
    static object Translate(string key) =>
        ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null!);

    /// <summary>
    /// Looks up the page's own resources first, then the application's, so a key defined in both
    /// resolves to the page's copy. Returns null when neither has it, and the callers that cast to
    /// double or Thickness would then throw.
    /// </summary>
    object? StaticResource(string key)
    {
        // Resources is checked for null before the page lookup, so this works even before a
        // dictionary is assigned.
        if (Resources != null && Resources.TryGetValue(key, out var value))
            return value;
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;
        return null;
    }
}
