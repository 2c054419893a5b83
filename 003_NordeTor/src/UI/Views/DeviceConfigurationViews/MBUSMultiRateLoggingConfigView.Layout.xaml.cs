/*
 * Builds the multi-rate logging configuration view entirely in code. A vertical root holds a bound
 * list of interval cards, a repeat-intervals row with a label and a switch, and an add-interval
 * button. Every control binds by path to the inherited BindingContext, so that context must expose
 * TimeIntervals, IsRepeatOptionEnable, IsRepeatOptionVisible, IsRepeatAllowed, IsAddButtonVisible
 * and AddIntervalClickedCommand. Styles are looked up through FindStaticResource and texts through
 * Translate, each once, while the tree is built.
 */
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using Config = System.Collections.Generic.Dictionary<string, object>;

namespace NordeTor.UI.Views.DeviceConfigurationViews
{
    /// <summary>
    /// UI component dedicated for device configuration MBUSMultiRateLoggingConfigView
    /// </summary>
    public partial class MBUSMultiRateLoggingConfigView : ContentView
    {
        /// <summary>
        /// Created with no default value and no change callback, so SelectedConfiguration stays
        /// null until it is set or bound.
        /// </summary>
        public static readonly BindableProperty SelectedConfigurationProperty =
            BindableProperty.Create(
                nameof(SelectedConfiguration),
                typeof(Config),
                typeof(MBUSMultiRateLoggingConfigView));

        /// <summary>
        /// Assigned at the start of InitializeComponent, before the name scope registers the view
        /// under the same name.
        /// </summary>
        private MBUSMultiRateLoggingConfigView Self = null!;
        /// <summary>
        /// Holds the interval cards; it is also handed, with the root layout, to each card's
        /// template loader.
        /// </summary>
        private StackLayout listV = null!;

        /// <summary>
        /// Gets or sets the selected configuration.
        /// </summary>
        /// <value>
        /// The selected configuration.
        /// </value>
        public Config? SelectedConfiguration
        {
            get => (Config?)GetValue(SelectedConfigurationProperty);
            set => SetValue(SelectedConfigurationProperty, value);
        }

        /// <summary>
        /// MBUSMultiRateLoggingConfigView
        /// </summary>
        public MBUSMultiRateLoggingConfigView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole tree in code instead of from XAML.
        /// </summary>
        private void InitializeComponent()
        {
            Self = this;
            // x:Name="Self": each interval card finds the view by that name in its name scope.
            NameScope.SetNameScope(this, new NameScope());
            NameScope.GetNameScope(this).RegisterName("Self", this);

            Resources = new ResourceDictionary
            {
                { "Inverter", new NegateBooleanConverter() },
                { "StringVisibility", new StringToVisibilityConverter() }
            };

            var rootLayout = new StackLayout
            {
                Style = FindStaticResource("EndToEndStackLayoutStyle") as Style,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0),
                Spacing = 5
            };

            listV = new StackLayout
            {
                StyleId = "listV",
                Style = FindStaticResource("EndToEndStackLayoutStyle") as Style,
                Spacing = 2
            };
            listV.SetBinding(BindableLayout.ItemsSourceProperty, "TimeIntervals");
            BindableLayout.SetItemTemplate(listV, new DataTemplate(new ep { root = this, parentValues = new object[] { listV, rootLayout } }.LoadDataTemplate));
            rootLayout.Children.Add(listV);

            var repeatLayout = new StackLayout
            {
                Style = FindStaticResource("EndToEndStackLayoutStyle") as Style,
                Orientation = StackOrientation.Horizontal
            };
            repeatLayout.SetBinding(IsEnabledProperty, "IsRepeatOptionEnable");
            repeatLayout.SetBinding(IsVisibleProperty, "IsRepeatOptionVisible");

            var repeatLabel = new Label();
            repeatLabel.SetValue(Label.TextProperty, Translate("RepeatIntervalsConfirmationLabel"));
            repeatLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
            repeatLabel.Style = FindStaticResource("LabelConfigurationCellTitle") as Style;
            repeatLabel.Margin = new Thickness(0);
            repeatLayout.Children.Add(repeatLabel);

            var repeatSwitch = new OnsetSwitch
            {
                AutomationId = "repeatAllowedSwitch",
                HorizontalOptions = LayoutOptions.End
            };
            repeatSwitch.SetBinding(IsEnabledProperty, "IsRepeatOptionEnable");
            repeatSwitch.SetBinding(OnsetSwitch.IsToggledProperty, "IsRepeatAllowed");
            repeatSwitch.Toggled += RepeatSwitch_Toggled;
            repeatSwitch.SetValue(OnsetSwitch.OnTextProperty, Translate("ButtonNameYes"));
            repeatSwitch.SetValue(OnsetSwitch.OffTextProperty, Translate("ButtonNameNo"));
            repeatLayout.Children.Add(repeatSwitch);
            rootLayout.Children.Add(repeatLayout);

            var addIntervalButton = new Button { AutomationId = "btnAddLoggingInterval" };
            addIntervalButton.SetBinding(IsVisibleProperty, "IsAddButtonVisible");
            addIntervalButton.Style = FindStaticResource("NewActionButtonStyle") as Style;
            addIntervalButton.WidthRequest = 90;
            addIntervalButton.SetBinding(Button.CommandProperty, "AddIntervalClickedCommand");
            addIntervalButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            addIntervalButton.VerticalOptions = LayoutOptions.Start;
            addIntervalButton.SetValue(Button.TextProperty, Translate("ButtonNameAddInterval"));
            rootLayout.Children.Add(addIntervalButton);

            Content = rootLayout;
        }

        /// <summary>
        /// Resources on this view are checked before the application's, so a local key overrides an
        /// application-wide one.
        /// </summary>
        private object? FindStaticResource(string key)
        {
            // Only the two converters are local, so the style keys InitializeComponent asks for
            // all fall through to the application resources.
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            // Returns null when there is no current application or the key is absent, so the "as
            // Style" casts then leave the default style.
            return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
        }

        /// <summary>
        /// Runs TranslateExtension outside XAML parsing, giving it a new service provider on each
        /// call, and returns whatever ProvideValue yields for the key.
        /// </summary>
        private static object Translate(string key)
        {
            return ((IMarkupExtension)new TranslateExtension { Text = key })
                .ProvideValue(new Microsoft.Maui.Controls.Xaml.Internals.XamlServiceProvider());
        }
    }
}
