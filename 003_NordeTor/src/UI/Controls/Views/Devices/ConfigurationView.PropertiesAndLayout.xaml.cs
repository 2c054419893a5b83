/*
 * Declares the bindable properties of ConfigurationView and builds its visual tree in code through
 * InitializeComponent. That method fills the view's Resources with styles and prebuilt layouts: a
 * phone scroll view, a tablet grid, the start/exit tile, a list view and a floating start button.
 * In the tablet grid the left pane gets 0.4/1.4, about 29%, of the width left after the 2-unit
 * separator column and spacing. Content itself is only a stack holding a pulse loader and the
 * ActualContent container. Bindings there name this view's properties but give no source, so they
 * resolve against each element's BindingContext. Of the change callbacks, only
 * OnSelectedItemChanged and IsViewModeChanged act.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;

namespace NordeTor.UI.Controls.Views.Devices;

public partial class ConfigurationView : ContentView
{
    /// <summary>
    /// Runs with a null parameter when the icon label is tapped, and is also the command of the
    /// floating start button kept in Resources.
    /// </summary>
    public static readonly BindableProperty StartCommandProperty = BindableProperty.Create(nameof(StartCommand),
        typeof(ICommand),
        typeof(ConfigurationView),
        default(ICommand),
        propertyChanged: StartCommandChanged);

    /// <summary>
    /// Bound as the command of the transparent button laid over the tile. IsViewModeChanged asks it
    /// to re-query CanExecute when it is a relay command.
    /// </summary>
    public static readonly BindableProperty ExitCommandProperty = BindableProperty.Create(nameof(ExitCommand),
        typeof(ICommand),
        typeof(ConfigurationView),
        default(ICommand),
        propertyChanged: ExitCommandChanged);

    public static readonly BindableProperty StartButtonTitleProperty = BindableProperty.Create(nameof(StartButtonTitle),
        typeof(string),
        typeof(ConfigurationView),
        string.Empty,
        propertyChanged: StartButtonTitleChanged);

    public static readonly BindableProperty ExitButtonTitleProperty = BindableProperty.Create(nameof(ExitButtonTitle),
        typeof(string),
        typeof(ConfigurationView),
        string.Empty,
        propertyChanged: ExitButtonTitleChanged);

    /// <summary>
    /// Text of the icon label at the top of the tile, drawn with the FontIconFontStyle style, so it
    /// holds a glyph rather than words.
    /// </summary>
    public static readonly BindableProperty ExitButtonIconProperty = BindableProperty.Create(nameof(ExitButtonIcon),
        typeof(string),
        typeof(ConfigurationView),
        string.Empty,
        propertyChanged: ExitButtonIconChanged);

    /// <summary>
    /// Defaults to true, so the stack holding the start/exit tile shows unless a caller sets this
    /// to false.
    /// </summary>
    public static readonly BindableProperty ExitButtonVisibleProperty = BindableProperty.Create(nameof(ExitButtonVisible),
        typeof(bool),
        typeof(ConfigurationView),
        defaultValue: true);

    public static readonly BindableProperty ApplicationsCollectionProperty = BindableProperty.Create(nameof(ApplicationsCollection),
        typeof(IList),
        typeof(ConfigurationView),
        new List<object>(),
        propertyChanged: ApplicationsCollectionChanged);

    /// <summary>
    /// Given the new SelectedItem for both CanExecute and Execute. Without it, selecting an item
    /// only stores the value.
    /// </summary>
    public static readonly BindableProperty SelectItemCommandProperty = BindableProperty.Create(nameof(SelectItemCommand),
        typeof(ICommand),
        typeof(ConfigurationView),
        default(ICommand));

    /// <summary>
    /// Each new value is forwarded to SelectItemCommand through OnSelectedItemChanged.
    /// </summary>
    public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(propertyName: nameof(SelectedItem),
        returnType: typeof(object),
        declaringType: typeof(ConfigurationView),
        defaultValue: null,
        propertyChanged: OnSelectedItemChanged);

    /// <summary>
    /// When true, a data trigger hides the start/exit tile. The change callback also refreshes
    /// ExitCommand's CanExecute.
    /// </summary>
    public static readonly BindableProperty IsViewModeProperty = BindableProperty.Create(nameof(IsViewMode),
        typeof(bool),
        typeof(ConfigurationView),
        propertyChanged: IsViewModeChanged);

    public static readonly BindableProperty SelectorTitleProperty = BindableProperty.Create(nameof(SelectorTitle),
        typeof(string),
        typeof(ConfigurationView),
        string.Empty,
        propertyChanged: SelectorTitleChanged);

    /// <summary>
    /// Drives both the pulse loader's visibility and animation. Through the inverting converter it
    /// also drives ActualContent, so only one of the two shows at a time.
    /// </summary>
    public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading),
        typeof(bool),
        typeof(ConfigurationView),
        defaultValue: false);

    /// <summary>
    /// Set to this at the start of InitializeComponent.
    /// </summary>
    private ConfigurationView self;
    private Label startLabel;
    /// <summary>
    /// Starts empty. Besides the loader it is the only child of the main stack, and it is hidden
    /// while IsLoading is true.
    /// </summary>
    private StackLayout ActualContent;

    public ICommand ExitCommand
    {
        get => (ICommand)GetValue(ExitCommandProperty);
        set => SetValue(ExitCommandProperty, value);
    }

    public ICommand StartCommand
    {
        get => (ICommand)GetValue(StartCommandProperty);
        set => SetValue(StartCommandProperty, value);
    }

    public string StartButtonTitle
    {
        get => (string)GetValue(StartButtonTitleProperty);
        set => SetValue(StartButtonTitleProperty, value);
    }

    public string ExitButtonTitle
    {
        get => (string)GetValue(ExitButtonTitleProperty);
        set => SetValue(ExitButtonTitleProperty, value);
    }

    public string ExitButtonIcon
    {
        get => (string)GetValue(ExitButtonIconProperty);
        set => SetValue(ExitButtonIconProperty, value);
    }

    public bool ExitButtonVisible
    {
        get => (bool)GetValue(ExitButtonVisibleProperty);
        set => SetValue(ExitButtonVisibleProperty, value);
    }

    public IList<object> ApplicationsCollection
    {
        get => (IList<object>)GetValue(ApplicationsCollectionProperty);
        set => SetValue(ApplicationsCollectionProperty, value);
    }


    public ICommand SelectItemCommand
    {
        get => (ICommand)GetValue(SelectItemCommandProperty);
        set => SetValue(SelectItemCommandProperty, value);
    }

    public object SelectedItem
    {
        get => (object)GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }

    public bool IsViewMode
    {
        get => (bool)GetValue(IsViewModeProperty);
        set => SetValue(IsViewModeProperty, value);
    }

    public string SelectorTitle
    {
        get => (string)GetValue(SelectorTitleProperty);
        set => SetValue(SelectorTitleProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    /// <summary>
    /// Tells the compiler these fields are assigned here, so the constructor meets the non-nullable
    /// field rules.
    /// </summary>
    [MemberNotNull(nameof(self), nameof(startLabel), nameof(ActualContent))]
    private void InitializeComponent()
    {
        self = this;

        var inverter = new NegateBooleanConverter();
        var resources = new ResourceDictionary();
        Resources = resources;
        resources.Add("Inverter", inverter);

        var normalListObjectStyle = new Style(typeof(Border))
        {
            BasedOn = FindAppResource("ConfigurationContainerFrameViewStyle") as Style,
            Setters =
            {
                new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.FillAndExpand },
                new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Fill },
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("ListTileBackgroundColor") },
                new Setter { Property = View.MarginProperty, Value = new Thickness(0, 10) },
                new Setter { Property = Border.PaddingProperty, Value = new Thickness(0, 7) }
            }
        };
        resources.Add("NormalListObjectStyle", normalListObjectStyle);

        var selectedListObjectStyle = new Style(typeof(Border))
        {
            BasedOn = normalListObjectStyle,
            Setters =
            {
                new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("PrimaryColor") }
            }
        };
        resources.Add("SelectedListObjectStyle", selectedListObjectStyle);

        var normalObjectTextStyle = new Style(typeof(Label))
        {
            Setters =
            {
                new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold }
            }
        };
        resources.Add("NormalObjectTextStyle", normalObjectTextStyle);

        var normalObjectTextStyleError = new Style(typeof(Label))
        {
            BasedOn = normalObjectTextStyle,
            Setters =
            {
                new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("TrafficSignRedColor") }
            }
        };
        resources.Add("NormalObjectTextStyleError", normalObjectTextStyleError);

        var selectedObjectTextStyle = new Style(typeof(Label))
        {
            BasedOn = normalObjectTextStyle,
            Setters =
            {
                new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("TertiaryTextColor") }
            }
        };
        resources.Add("SelectedObjectTextStyle", selectedObjectTextStyle);

        var selectedObjectTextStyleError = new Style(typeof(Label))
        {
            BasedOn = selectedObjectTextStyle,
            Setters =
            {
                new Setter { Property = Label.TextColorProperty, Value = new DynamicResource("TrafficSignRedColor") }
            }
        };
        resources.Add("SelectedObjectTextStyleError", selectedObjectTextStyleError);

        var phoneContent = new ScrollView
        {
            Style = FindAppResource("EndToEndScrollViewStyle") as Style,
            Padding = DeviceInfo.Platform == DevicePlatform.Android ? new Thickness(5, 10, 5, 20)
                : DeviceInfo.Platform == DevicePlatform.iOS ? new Thickness(5, 10, 5, 10)
                : DeviceInfo.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.MacCatalyst ? new Thickness(0, 10)
                : default
        };
        phoneContent.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        resources.Add("PhoneContent", phoneContent);

        var tabletContent = new Grid
        {
            Style = FindAppResource("EndToEndGridStyle") as Style,
            Padding = new Thickness(10, 5),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.4, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(2)),
                new ColumnDefinition(GridLength.Star)
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star)
            },
            ColumnSpacing = 10
        };
        tabletContent.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");
        var separator = new BoxView { Style = FindAppResource("VerticalSeperatorStyle") as Style };
        tabletContent.Add(separator, 1, 0);
        resources.Add("TabletContent", tabletContent);

        var macFlyoutGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Star)
            }
        };
        resources.Add("MacFlyoutGrid", macFlyoutGrid);

        var startButtonStack = new StackLayout { Style = FindAppResource("EndToEndStackLayoutStyle") as Style };
        startButtonStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("ExitButtonVisible"));

        var startButtonView = new AnimatedBorder
        {
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Stroke = Brush.Transparent,
            AutomationId = "ConfigureButton",
            Margin = new Thickness(20, 0),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(10, 10, 10, 10) },
            HeightRequest = 80
        };
        startButtonView.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListTileBackgroundColor");
        startButtonView.Triggers.Add(new DataTrigger(typeof(AnimatedBorder))
        {
            Binding = new Binding("IsViewMode"),
            Value = true,
            Setters =
            {
                new Setter { Property = VisualElement.IsVisibleProperty, Value = false }
            }
        });

        var startGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(GridLength.Auto),
                new RowDefinition(GridLength.Auto)
            },
            HorizontalOptions = LayoutOptions.CenterAndExpand
        };
        if (DeviceInfo.Platform == DevicePlatform.Android || DeviceInfo.Platform == DevicePlatform.iOS)
        {
            startGrid.Padding = new Thickness(20, 10);
        }

        if (DeviceInfo.Platform == DevicePlatform.WinUI || DeviceInfo.Platform == DevicePlatform.MacCatalyst)
        {
            startGrid.Margin = new Thickness(20, 10, 20, 8);
        }

        startLabel = new Label { HorizontalOptions = LayoutOptions.Center };
        startLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
        startLabel.SetBinding(Label.TextProperty, new Binding("ExitButtonIcon"));
        startLabel.Style = FindAppResource("FontIconFontStyle") as Style;
        if (FindAppResource("FontSizeIconLarge") is double iconSize)
        {
            startLabel.FontSize = iconSize;
        }

        var startTap = new TapGestureRecognizer();
        startTap.Tapped += StartButton_OnTapped;
        startLabel.GestureRecognizers.Add(startTap);
        startGrid.Add(startLabel, 0, 0);

        var exitLabel = new Label { HorizontalTextAlignment = TextAlignment.Center };
        exitLabel.SetBinding(Label.TextProperty, new Binding("ExitButtonText"));
        exitLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryColor");
        startGrid.Add(exitLabel, 0, 1);

        var isNotMacCatalyst = DeviceInfo.Platform != DevicePlatform.MacCatalyst;
        var exitButton = new Button
        {
            IsVisible = isNotMacCatalyst,
            IsEnabled = isNotMacCatalyst,
            AutomationId = "ConfigureButton",
            BackgroundColor = Colors.Transparent,
            BorderWidth = 0
        };
        exitButton.SetBinding(Button.CommandProperty, new Binding("ExitCommand"));
        startGrid.Add(exitButton, 0, 0);
        Grid.SetRowSpan(exitButton, 2);

        startButtonView.Content = startGrid;
        startButtonStack.Add(startButtonView);
        resources.Add("StartButtonStack", startButtonStack);

        var tabletListView = new ListView
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalOptions = LayoutOptions.FillAndExpand,
            VerticalScrollBarVisibility = ScrollBarVisibility.Default,
            HorizontalScrollBarVisibility = ScrollBarVisibility.Never,
            BackgroundColor = Colors.Transparent,
            HasUnevenRows = true,
            Margin = new Thickness(5),
            SeparatorVisibility = SeparatorVisibility.None
        };
        tabletListView.ItemTapped += ListView_ItemTapped;
        tabletListView.ItemTemplate = CreateSectionItemTemplate();
        resources.Add("tabletListView", tabletListView);

        var fabStartIcon = new FontImageSource
        {
            Glyph = "\uE029",
            Size = 25
        };
        fabStartIcon.SetDynamicResource(FontImageSource.FontFamilyProperty, "Onset");
        fabStartIcon.SetDynamicResource(FontImageSource.ColorProperty, "PrimaryBGColor");

        var fabStart = new Button
        {
            Style = FindAppResource("ActionButtonStyle") as Style,
            Padding = new Thickness(10, 0),
            AutomationId = "ConfigureButton"
        };
        fabStart.SetValue(Button.TextProperty, ((IMarkupExtension)new TranslateExtension { Text = "ButtonNameStart" }).ProvideValue(null!));
        fabStart.SetBinding(Button.CommandProperty, new Binding("StartCommand"));
        fabStart.IsVisible = true;
        fabStart.ImageSource = fabStartIcon;
        resources.Add("FABStart", fabStart);

        var fullLayoutPhone = new Grid
        {
            Style = FindAppResource("EndToEndGridStyle") as Style,
            ColumnDefinitions =
            {
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(GridLength.Auto),
                new ColumnDefinition(new GridLength(25))
            },
            RowDefinitions =
            {
                new RowDefinition(GridLength.Star),
                new RowDefinition(GridLength.Auto),
                new RowDefinition(new GridLength(35))
            }
        };
        resources.Add("FullLayoutPhone", fullLayoutPhone);

        SetDynamicResource(VisualElement.BackgroundColorProperty, "ListBackgroundColor");

        var mainLayout = new StackLayout { Style = FindAppResource("EndToEndStackLayoutStyle") as Style };

        var loader = new OnsetPulseLoader
        {
            HorizontalOptions = LayoutOptions.CenterAndExpand,
            VerticalOptions = LayoutOptions.CenterAndExpand
        };
        loader.SetValue(OnsetPulseLoader.LoadingCircleHeightRequestProperty, 300d);
        loader.SetValue(OnsetPulseLoader.LoadingCircleWidthRequestProperty, 300d);
        loader.SetBinding(OnsetPulseLoader.IsAnimatingProperty, new Binding("IsLoading"));
        loader.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading"));
        mainLayout.Add(loader);

        ActualContent = new StackLayout { Style = FindAppResource("EndToEndStackLayoutStyle") as Style };
        ActualContent.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoading", converter: inverter));
        mainLayout.Add(ActualContent);

        Content = mainLayout;
    }

    /// <summary>
    /// Looks only in the application's dictionary, so keys this view adds to its own Resources,
    /// such as "Inverter", are not found here.
    /// </summary>
    private static object? FindAppResource(string key)
    {
        // Returns null when there is no running application or the key is absent. Callers cast
        // with "as Style", so a missing resource leaves the control's default look instead of
        // throwing.
        if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value))
        {
            return value;
        }

        return null;
    }

    private static void ApplicationsCollectionChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    private static void StartCommandChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    private static void ExitCommandChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    private static void StartButtonTitleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    private static void ExitButtonTitleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    /// <summary>
    /// On MacCatalyst the button laid over this label is hidden and disabled, and this tap runs
    /// StartCommand from the tile.
    /// </summary>
    private void StartButton_OnTapped(object? sender, TappedEventArgs e)
    {
        // Passes a null parameter, and does nothing when no StartCommand is bound.
        StartCommand?.Execute(null);
    }

    private static void ExitButtonIconChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }

    private static void OnSelectedItemChanged(BindableObject bindable, object? oldvalue, object? newValue)
    {
        var self = (ConfigurationView)bindable;
        // Runs only when the command exists and CanExecute returns true. A null command gives
        // null, not true, so nothing runs. Picking the same item again does not fire this, because
        // a bindable property raises its change callback only when the value differs.
        if ((bool?)self.SelectItemCommand?.CanExecute(newValue) == true)
        {
            self.SelectItemCommand?.Execute(newValue);
        }
    }

    private static void IsViewModeChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
        // View mode can change whether exit is allowed, so relay commands are told to re-query
        // CanExecute. A plain ICommand is skipped because it has no such notification.
        if (self.ExitCommand as IRelayCommand != null)
        {
            ((IRelayCommand)self.ExitCommand).NotifyCanExecuteChanged();
        }
    }

    private static void SelectorTitleChanged(BindableObject bindable, object oldValue, object newValue)
    {
        var self = (ConfigurationView)bindable;
    }
}
