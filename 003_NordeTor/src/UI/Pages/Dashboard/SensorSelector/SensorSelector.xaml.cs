/*
 * Builds the sensor selector's view tree in code: a search row above a second grid row, where the
 * device list, the no-devices label, the bottom buttons, the location and Bluetooth messages, the
 * scanning loader and two permission prompts overlap. Each part's visibility is bound to a view
 * model flag. AddHidingTriggers hides the list, the empty label and the loader while any message
 * flag is true. Resources is replaced before any lookup, so FindStaticResource finds "Inverter"
 * locally and resolves every other key from the application.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;

namespace NordeTor.UI.Pages.Dashboard.SensorSelector;

/// <summary>
/// Represents the UI for the sensor selector. Lists the discovered devices with search, filter and sort,
/// shows location, Bluetooth and permission prompts, and offers the "Next" and "Done" actions.
/// </summary>
public partial class SensorSelectorView
{
    /// <summary>
    /// Text of each warning icon made by CreateWarningIcon.
    /// </summary>
    private const string WarningIconGlyph = "\uE02F";

    private SensorSelectorView RootSensorSelector;
    private StackLayout BottomButtonsContainer;
    private OnsetPulseLoader pulseLoader;

    /// <summary>
    /// Builds one device entry of the list from the shared DeviceInfoTemplate.
    /// </summary>
    private object LoadDeviceItemTemplate() => DeviceInfoTemplate.CreateContent();

    /// <summary>
    /// Binding paths for the visibility flags; while any of them is true, AddHidingTriggers keeps
    /// the content hidden.
    /// </summary>
    private static readonly string[] HidingConditionPaths =
    {
        "ShouldShowLocationDisbledMessage",
        "ShouldShowBluetoothDisbledMessage",
        "ShouldShowGrantPermissionMessage",
        "ShouldShowGrantBluetoothScanPermissionMessage"
    };

    /// <summary>
    /// Builds the view's layout, bindings and triggers.
    /// </summary>
    [MemberNotNull(nameof(RootSensorSelector))]
    [MemberNotNull(nameof(BottomButtonsContainer))]
    [MemberNotNull(nameof(pulseLoader))]
    private void InitializeComponent()
    {
        var inverter = new NegateBooleanConverter();
        Resources = new ResourceDictionary { { "Inverter", inverter } };

        RootSensorSelector = this;
        Margin = new Thickness(0);
        Padding = new Thickness(0);
        VerticalOptions = LayoutOptions.FillAndExpand;

        var rootLayout = new StackLayout
        {
            Padding = new Thickness(0),
            Spacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        rootLayout.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryBGColor");

        var contentGrid = new Grid
        {
            Margin = new Thickness(0),
            Padding = new Thickness(0),
            RowSpacing = 0,
            VerticalOptions = LayoutOptions.FillAndExpand
        };
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

        // Search bar
        var searchContainer = new Grid { Padding = new Thickness(5, 10) };
        searchContainer.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryBGColor");

        var searchView = new SearchView();
        searchView.SetBinding(SearchView.FilterCommandProperty, new Binding("OnFilterTappedCommand"));
        searchView.SetBinding(SearchView.IsFilterOptionAppliedProperty, new Binding("IsFilterApplied"));
        searchView.SetBinding(SearchView.IsSortOptionAppliedProperty, new Binding("IsSortApplied"));
        searchView.SetBinding(SearchView.SearchTextProperty, new Binding("SearchText"));
        searchView.SearchViewTextChanged += SearchBarTextChanged;
        searchView.SetBinding(SearchView.SortCommandProperty, new Binding("OrderByTappedCommand"));
        searchContainer.Children.Add(searchView);
        contentGrid.Children.Add(searchContainer);

        // Device list
        var devicesContainer = new Grid { IsVisible = true };
        Grid.SetRow(devicesContainer, 1);
        Grid.SetColumn(devicesContainer, 0);
        AddHidingTriggers(devicesContainer);

        var devicesList = new CollectionView
        {
            SelectionMode = SelectionMode.None,
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            ItemTemplate = new DataTemplate(LoadDeviceItemTemplate),
            Footer = new StackLayout { HeightRequest = 70 }
        };
        devicesList.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecondaryBGColor");
        devicesList.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowDevicesList"));
        devicesList.SetBinding(ItemsView.ItemsSourceProperty, new Binding("FilteredDevices"));
        devicesContainer.Children.Add(devicesList);
        contentGrid.Children.Add(devicesContainer);

        // No device found message
        var noDevicesLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        Grid.SetRow(noDevicesLabel, 1);
        Grid.SetColumn(noDevicesLabel, 0);
        noDevicesLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowNoDeviceFoundMessage"));
        noDevicesLabel.SetDynamicResource(VisualElement.StyleProperty, "LableInformationStyle");
        noDevicesLabel.SetValue(Label.TextProperty, Translate("MessageNoDevicesFound"));
        AddHidingTriggers(noDevicesLabel);
        contentGrid.Children.Add(noDevicesLabel);

        // Bottom buttons
        BottomButtonsContainer = new StackLayout
        {
            Margin = new Thickness(10),
            BackgroundColor = Colors.Transparent,
            Orientation = StackOrientation.Horizontal,
            VerticalOptions = LayoutOptions.End
        };
        Grid.SetRow(BottomButtonsContainer, 1);
        Grid.SetColumn(BottomButtonsContainer, 0);
        BottomButtonsContainer.SetValue(Microsoft.Maui.Controls.Layout.PaddingProperty, (Thickness)FindStaticResource("ButtonPadding")!);
        BottomButtonsContainer.SetValue(StackBase.SpacingProperty, (double)FindStaticResource("ButtonSpacing")!);

        var nextButton = new Button
        {
            AutomationId = "NextButton",
            Padding = new Thickness(-10),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center
        };
        nextButton.Clicked += NextClicked;
        nextButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("WidgetViewModel.HasAnyChannels"));
        nextButton.SetDynamicResource(VisualElement.StyleProperty, "CancelButtonStyle");
        nextButton.SetValue(Button.TextProperty, Translate("ButtonNameNext"));
        BottomButtonsContainer.Children.Add(nextButton);

        var doneButton = new Button
        {
            AutomationId = "DoneButton",
            Padding = new Thickness(-10),
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.Center
        };
        doneButton.SetBinding(Button.CommandProperty, new Binding("DoneCommand"));
        doneButton.SetValue(VisualElement.StyleProperty, FindStaticResource("ActionButtonStyle"));
        doneButton.SetValue(Button.TextProperty, Translate("ButtonNameDone"));
        BottomButtonsContainer.Children.Add(doneButton);
        contentGrid.Children.Add(BottomButtonsContainer);

        // Location and Bluetooth messages
        var messagesGrid = new Grid { VerticalOptions = LayoutOptions.CenterAndExpand };
        Grid.SetRow(messagesGrid, 1);
        Grid.SetColumn(messagesGrid, 0);

        var locationDisabledLayout = new StackLayout
        {
            VerticalOptions = LayoutOptions.Center,
            Padding = GetMobilePadding()
        };
        locationDisabledLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowLocationDisbledMessage"));

        var locationHeader = new Grid
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto))
        };
        locationHeader.Children.Add(CreateWarningIcon());
        locationHeader.Children.Add(CreateMessageTitle("TitleEnableLocation"));
        locationDisabledLayout.Children.Add(locationHeader);

        var locationMessage = new Label();
        locationMessage.SetDynamicResource(VisualElement.StyleProperty, "LableInformationStyle");
        locationMessage.SetValue(Label.TextProperty, Translate("MessageEnableLocationService"));
        locationMessage.SetDynamicResource(Label.TextColorProperty, "SecondaryTextColor");
        locationDisabledLayout.Children.Add(locationMessage);

        var openSettingsButton = new Button { Margin = new Thickness(0, 10) };
        openSettingsButton.SetBinding(Button.CommandProperty, new Binding("OpenLocationSettingsCommand"));
        openSettingsButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
        openSettingsButton.SetValue(Button.TextProperty, Translate("ButtonOpenSettings"));
        locationDisabledLayout.Children.Add(openSettingsButton);
        messagesGrid.Children.Add(locationDisabledLayout);

        var bluetoothDisabledLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.CenterAndExpand,
            Padding = GetMobilePadding()
        };
        bluetoothDisabledLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowBluetoothDisbledMessage"));

        var bluetoothHeader = new Grid
        {
            RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Auto), new RowDefinition(GridLength.Auto)),
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        bluetoothHeader.Children.Add(CreateWarningIcon());
        bluetoothHeader.Children.Add(CreateMessageTitle("ButtonEnableBluetooth"));
        bluetoothDisabledLayout.Children.Add(bluetoothHeader);

        var bluetoothMessage = new Label();
        bluetoothMessage.SetDynamicResource(VisualElement.StyleProperty, "LableInformationStyle");
        bluetoothMessage.SetValue(Label.TextProperty, Translate("MessageBluetoothIsOff"));
        bluetoothDisabledLayout.Children.Add(bluetoothMessage);

        var enableBluetoothButton = new Button
        {
            Margin = new Thickness(0, 10),
            AutomationId = "EnableBluetoothButton"
        };
        enableBluetoothButton.SetBinding(Button.CommandProperty, new Binding("EnableBluetoothCommand"));
        enableBluetoothButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
        enableBluetoothButton.SetValue(Button.TextProperty, Translate("ButtonEnableBluetooth"));
        bluetoothDisabledLayout.Children.Add(enableBluetoothButton);
        messagesGrid.Children.Add(bluetoothDisabledLayout);
        contentGrid.Children.Add(messagesGrid);

        // Scanning animation
        pulseLoader = new OnsetPulseLoader
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        Grid.SetRow(pulseLoader, 1);
        pulseLoader.SetValue(OnsetPulseLoader.LoadingCircleHeightRequestProperty, 300d);
        pulseLoader.SetValue(OnsetPulseLoader.LoadingCircleWidthRequestProperty, 300d);
        pulseLoader.SetBinding(OnsetPulseLoader.IsAnimatingProperty, new Binding("IsScanning"));
        pulseLoader.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsScanning"));
        pulseLoader.SetValue(OnsetPulseLoader.LoadingMessageProperty, Translate("MessageScanningForOnsetLogger"));
        AddHidingTriggers(pulseLoader);
        contentGrid.Children.Add(pulseLoader);

        // Location permission
        var locationPermissionLayout = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
        Grid.SetRow(locationPermissionLayout, 1);
        Grid.SetColumn(locationPermissionLayout, 0);
        locationPermissionLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowGrantPermissionMessage"));

        var locationPermissionView = new GrantPermissionView { VerticalOptions = LayoutOptions.Center };
        locationPermissionView.SetBinding(GrantPermissionView.GrantPermissionCommandProperty, new Binding("GrantPermissionCommand"));
        locationPermissionView.SetBinding(GrantPermissionView.GrantPermissionMessageProperty, new Binding("GrantLocationPermissionsMessage"));
        locationPermissionView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPermissionGiven", converter: inverter));
        locationPermissionView.SetBinding(GrantPermissionView.OpenPermissionsCommandProperty, new Binding("OpenLocationPermissionsSettingsCommand"));
        locationPermissionView.SetBinding(GrantPermissionView.RationaleMessageProperty, new Binding("RationaleLocationPermissionsMessage"));
        locationPermissionView.SetBinding(GrantPermissionView.ShowRationaleProperty, new Binding("ShowLocationPermissionRationale"));
        locationPermissionLayout.Children.Add(locationPermissionView);
        contentGrid.Children.Add(locationPermissionLayout);

        // Bluetooth scan permission
        var bluetoothPermissionLayout = new StackLayout { VerticalOptions = LayoutOptions.Center };
        Grid.SetRow(bluetoothPermissionLayout, 1);
        Grid.SetColumn(bluetoothPermissionLayout, 0);
        bluetoothPermissionLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShouldShowGrantBluetoothScanPermissionMessage"));

        var bluetoothPermissionView = new GrantPermissionView { VerticalOptions = LayoutOptions.CenterAndExpand };
        bluetoothPermissionView.SetBinding(GrantPermissionView.GrantPermissionCommandProperty, new Binding("GrantBluetoothScanPermissionCommand"));
        bluetoothPermissionView.SetBinding(GrantPermissionView.GrantPermissionMessageProperty, new Binding("GrantBluetoothPermissionsMessage"));
        bluetoothPermissionView.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBluetoothScanPermissionGiven", converter: inverter));
        bluetoothPermissionView.SetBinding(GrantPermissionView.OpenPermissionsCommandProperty, new Binding("OpenBluetoothScanPermissionsSettingsCommand"));
        bluetoothPermissionView.SetBinding(GrantPermissionView.RationaleMessageProperty, new Binding("RationaleBluetoothPermissionsMessage"));
        bluetoothPermissionView.SetBinding(GrantPermissionView.ShowRationaleProperty, new Binding("ShowBluetoothScanPermissionRationale"));
        bluetoothPermissionLayout.Children.Add(bluetoothPermissionView);
        contentGrid.Children.Add(bluetoothPermissionLayout);

        rootLayout.Children.Add(contentGrid);
        Content = rootLayout;
    }

    /// <summary>
    /// Hides the element while any location, Bluetooth or permission message is shown.
    /// </summary>
    private static void AddHidingTriggers(VisualElement element)
    {
        foreach (var path in HidingConditionPaths)
        {
            // The target type must match the element, so the element's runtime type is used.
            var trigger = new DataTrigger(element.GetType())
            {
                Binding = new Binding(path),
                Value = "True"
            };
            // Forces IsVisible to false only while this trigger is active, so one true flag out of
            // the four is enough to hide the element.
            trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            element.Triggers.Add(trigger);
        }
    }

    private Label CreateWarningIcon()
    {
        var icon = new Label { HorizontalTextAlignment = TextAlignment.Center };
        icon.SetDynamicResource(Label.FontSizeProperty, "FontSizeIconLarge");
        icon.SetValue(VisualElement.StyleProperty, FindStaticResource("WarningIconStyle"));
        icon.Text = WarningIconGlyph;
        return icon;
    }

    private static Label CreateMessageTitle(string textKey)
    {
        var title = new Label
        {
            Margin = new Thickness(0),
            FontAttributes = FontAttributes.Bold,
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        // Row 1 puts the title below the warning icon, which stays in row 0.
        Grid.SetRow(title, 1);
        title.SetDynamicResource(Label.FontSizeProperty, "FontSizeSectionHeader");
        title.SetDynamicResource(VisualElement.StyleProperty, "LabelConfigurationCellTitle");
        title.SetValue(Label.TextProperty, Translate(textKey));
        return title;
    }

    private static Thickness GetMobilePadding()
    {
        // Adds 10 units of side padding on Android and iOS and none elsewhere.
        return DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.iOS
            ? new Thickness(10, 0)
            : new Thickness(0);
    }

    private static object? Translate(string key)
    {
        var extension = new TranslateExtension { Text = key };
        // Calls the extension directly, outside XAML, with a null service provider.
        return ((IMarkupExtension)extension).ProvideValue(null!);
    }

    private object? FindStaticResource(string key)
    {
        // Checks the view's own dictionary first, then falls back to the application's; returns
        // null when neither has the key or there is no current application.
        if (Resources.TryGetValue(key, out var value))
            return value;

        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            return value;

        return null;
    }
}
