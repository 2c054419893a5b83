/*
 * Holds the layout half of a partial cell class. InitializeComponent creates every named control,
 * then wires its bindings and triggers against the binding context. It must run before any event
 * handler touches these fields, because they stay null until then.
 */
namespace NordeTor.UI.ViewCells.Config;

using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.Views.SensorConfiguration;
using Syncfusion.Maui.Expander;

public partial class SensorConfigViewCellMac : BaseConfigViewCell, IExpanderAware
{
    /// <summary>
    /// Points at this cell itself; assigned first in InitializeComponent.
    /// </summary>
    private SensorConfigViewCellMac Self;
    private StackLayout mainStack;
    private SfExpander channelName;
    private StackLayout channelNameStack;
    private Entry sensorNameEntry;
    private Grid loggingSwitchStack;
    private StackLayout customConfigurationContainer;
    private SfExpander alarmConfiguration;
    /// <summary>
    /// Its binding context is rebound to SensorAlarmConfiguration, so its own bindings resolve
    /// against that sub-model rather than against the cell's.
    /// </summary>
    private SensorAlarmConfigView alarmConfigurationContent;

    /// <summary>
    /// Builds the cell in code: a name expander, logging switch, hidden custom-settings container
    /// and alarm expander, each followed by a separator bound to its visibility.
    /// </summary>
    private void InitializeComponent()
    {
        Self = this;
        mainStack = new StackLayout();
        channelName = new SfExpander();
        channelNameStack = new StackLayout();
        sensorNameEntry = new Entry();
        loggingSwitchStack = new Grid();
        customConfigurationContainer = new StackLayout();
        alarmConfiguration = new SfExpander();
        alarmConfigurationContent = new SensorAlarmConfigView();

        this.Resources = new ResourceDictionary()
        {
            { "Inverter", new NegateBooleanConverter() },
            { "CellControlsSeparatorStyle", new Style(typeof(BoxView))
                {
                    Setters =
                    {
                        new Setter { Property =  BoxView.MarginProperty, Value = new Thickness(10, 0) }
                    },
                    BasedOn = (Style) Application.Current.Resources["SeperatorStyle"]
                }
             },
        };

        mainStack.Style = Application.Current.Resources["EndToEndStackLayoutStyle"] as Style;

        mainStack.SetDynamicResource(View.BackgroundColorProperty, "ListTileBackgroundColor");
        channelName.HeaderIconPosition = ExpanderIconPosition.None;
        channelName.SetBinding(VisualElement.IsEnabledProperty, new Binding() { Path = "IsExpanderEnabled" });
        channelName.HorizontalOptions = LayoutOptions.FillAndExpand;
        channelName.PropertyChanged += this.channelName_PropertyChanged;
        channelName.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "IsLoggingEnabled" });

        DataTrigger dataTrigger = new DataTrigger(typeof(Syncfusion.Maui.Expander.SfExpander))
        {
            Binding = new Binding() { Path = "IsViewMode" },
            Value = true
        };

        dataTrigger.Setters.Add(new Setter
        {
            Property = SfExpander.IsExpandedProperty,
            Value = false,
        });

        channelName.Triggers.Add(dataTrigger);

        Grid grid = new Grid();
        grid.Style = Application.Current.Resources["ConfigurationViewCellStyle"] as Style;

        FlexLayout channelFlex = new FlexLayout();
        channelFlex.Style = Application.Current.Resources["ConfigurationViewCellFlexStyle"] as Style;
        channelFlex.SetValue(Grid.RowProperty, 0);
        channelFlex.SetValue(Grid.ColumnProperty, 0);
        channelFlex.SetValue(Grid.ColumnSpanProperty, 2);

        Label channelLabel = new Label();
        channelLabel.Style = Application.Current.Resources["ExpanderLabelStyle"] as Style;
        channelLabel.Text = TranslateExtension.GetValueFromDictionary("LabelSensorName");
        channelLabel.SetValue(FlexLayout.GrowProperty, 1f);
        channelFlex.Children.Add(channelLabel);

        Label label = new Label();
        label.Style = Application.Current.Resources["ExpanderValueStyle"] as Style;
        label.SetBinding(Label.TextProperty, new Binding("SensorName"));
        channelFlex.Children.Add(label);

        grid.Children.Add(channelFlex);

        Label channelExpander = new Label();
        channelExpander.SetValue(Grid.ColumnProperty, 2);
        channelExpander.SetValue(Grid.RowProperty, 0);
        channelExpander.Style = Application.Current.Resources["ExpanderIconStyle"] as Style;
        channelExpander.SetBinding(Element.AutomationIdProperty, new Binding() { StringFormat = "channelName-Ch{0}-Expander", Path = "Ordinal" });

        DataTrigger iconTriggerTrue = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "IsExpanded", Source = channelName },
            Value = true
        };
        iconTriggerTrue.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = "\uE03F",
        });
        channelExpander.Triggers.Add(iconTriggerTrue);

        DataTrigger iconTriggerFalse = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "IsExpanderEnabled" },
            Value = false
        };

        iconTriggerFalse.Setters.Add(new Setter
        {
            Property = Label.IsVisibleProperty,
            Value = false,
        });
        channelExpander.Triggers.Add(iconTriggerFalse);

        grid.Children.Add(channelExpander);
        channelName.Header = grid;

        channelNameStack.Margin = new Thickness(15, 0, 0, 5);

        this.sensorNameEntry.SetBinding(Element.AutomationIdProperty, new Binding() { StringFormat = "sensorName-Ch{0}-Entry", Path = "Ordinal" });
        this.sensorNameEntry.Placeholder = TranslateExtension.GetValueFromDictionary("LabelSensorNamePlaceHolder");
        this.sensorNameEntry.SetBinding(Entry.TextProperty, new Binding("SensorName"));
        this.sensorNameEntry.SetBinding(InputView.MaxLengthProperty, new Binding("SensorNameMaxLength"));
        this.sensorNameEntry.SetDynamicResource(Entry.FontSizeProperty, "ConfigEntryFontSize");
        sensorNameEntry.SetValue(Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific.VisualElement.IsLegacyColorModeEnabledProperty, false);
        sensorNameEntry.HorizontalOptions = LayoutOptions.FillAndExpand;
        sensorNameEntry.HorizontalTextAlignment = TextAlignment.Start;
        sensorNameEntry.TextChanged += this.sensorNameEntry_TextChanged;
        sensorNameEntry.HeightRequest = new OnPlatform<double>()
        {
            Default = 30.0,
            Platforms = { new On { Platform = new List<string> { "WinUI", "Android" }, Value = 40.0 } },
        };

        AnimatedBorder sensorNameUnderline = new AnimatedBorder();
        sensorNameUnderline.Style = Application.Current.Resources["UnderLineStyle"] as Style;

        channelNameStack.Children.Add(this.sensorNameEntry);
        channelNameStack.Children.Add(sensorNameUnderline);

        channelName.Content = channelNameStack;

        this.mainStack.Children.Add(this.channelName);

        BoxView channelSeparator = new BoxView();
        channelSeparator.Style = this.Resources["CellControlsSeparatorStyle"] as Style;
        channelSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "IsVisible", Source = channelName });
        mainStack.Children.Add(channelSeparator);

        loggingSwitchStack.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollection { new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto) });
        loggingSwitchStack.Margin = new OnPlatform<Thickness>()
        {
            Default = new Thickness(10, 5, 10, 8),
            Platforms = { new On { Platform = new List<string> { "iOS" }, Value = new Thickness(10, 5, 0, 5) } },
        };
        loggingSwitchStack.Style = Application.Current.Resources["ConfigurationViewCellStyle"] as Style;
        loggingSwitchStack.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "LoggingAlwaysEnabled", Converter = (IValueConverter)this.Resources["Inverter"] });

        Label loggingLabel = new Label();
        loggingLabel.SetValue(Grid.ColumnProperty, 0);
        loggingLabel.SetValue(Grid.RowProperty, 0);

        loggingLabel.Style = Application.Current.Resources["ExpanderLabelStyle"] as Style;
        loggingLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.StartAndExpand);
        loggingLabel.Text = TranslateExtension.GetValueFromDictionary("LabelEnableLogging");
        loggingSwitchStack.Children.Add(loggingLabel);

        OnsetSwitch loggingSwitch = new OnsetSwitch();
        loggingSwitch.SetValue(Grid.ColumnProperty, 1);
        loggingSwitch.SetValue(Grid.RowProperty, 0);

        loggingSwitch.SetBinding(Element.AutomationIdProperty, new Binding() { StringFormat = "switchEnableLogging-Ch{0}-switch", Path = "Ordinal" });
        loggingSwitch.SetValue(View.MarginProperty, new Thickness(0, 0, 5, 0));
        loggingSwitch.SetValue(View.HorizontalOptionsProperty, LayoutOptions.End);
        loggingSwitch.SetValue(View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand);

        loggingSwitch.SetBinding(NordeTor.UI.Controls.Components.OnsetSwitch.IsToggledProperty, new Binding() { Path = "IsLoggingEnabled" });

        DataTrigger trigger = new DataTrigger(typeof(NordeTor.UI.Controls.Components.OnsetSwitch))
        {
            Binding = new Binding() { Path = "IsViewMode" },
            Value = true,
        };

        trigger.Setters.Add(new Setter
        {
            Property = NordeTor.UI.Controls.Components.OnsetSwitch.IsEnabledProperty,
            Value = false,
        });
        loggingSwitch.Triggers.Add(trigger);

        loggingSwitchStack.Children.Add(loggingSwitch);
        this.mainStack.Children.Add(loggingSwitchStack);

        BoxView loggingSeparator = new BoxView();
        loggingSeparator.Style = this.Resources["CellControlsSeparatorStyle"] as Style;
        loggingSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "IsVisible", Source = loggingSwitchStack });
        this.mainStack.Children.Add(loggingSeparator);

        customConfigurationContainer.Style = Application.Current.Resources["EndToEndStackLayoutStyle"] as Style;
        customConfigurationContainer.IsVisible = false;
        this.mainStack.Children.Add(customConfigurationContainer);

        BoxView customConfigurationSeparator = new BoxView();
        customConfigurationSeparator.Style = this.Resources["CellControlsSeparatorStyle"] as Style;
        customConfigurationSeparator.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "IsVisible", Source = customConfigurationContainer });
        this.mainStack.Children.Add(customConfigurationSeparator);

        alarmConfiguration.HeaderIconPosition = ExpanderIconPosition.None;
        alarmConfiguration.SetBinding(VisualElement.IsEnabledProperty, new Binding() { Path = "IsExpanderEnabled" });
        alarmConfiguration.SetBinding(VisualElement.IsVisibleProperty, new Binding() { Path = "SensorAlarmConfiguration.IsAlarmConfigurationVisible" });
        alarmConfiguration.PropertyChanged += this.alarmConfiguration_PropertyChanged;
        alarmConfiguration.HorizontalOptions = LayoutOptions.FillAndExpand;
        DataTrigger dataTrigger1 = new DataTrigger(typeof(Syncfusion.Maui.Expander.SfExpander))
        {
            Binding = new Binding() { Path = "IsViewMode" },
            Value = true
        };

        dataTrigger1.Setters.Add(new Setter
        {
            Property = Syncfusion.Maui.Expander.SfExpander.IsExpandedProperty,
            Value = false,
        });

        alarmConfiguration.Triggers.Add(dataTrigger1);

        Grid alarmHeaderGrid = new Grid();
        alarmHeaderGrid.Style = Application.Current.Resources["ConfigurationViewCellStyle"] as Style;

        FlexLayout alarmFlex = new FlexLayout();
        alarmFlex.SetValue(Grid.RowProperty, 0);
        alarmFlex.SetValue(Grid.ColumnProperty, 0);
        alarmFlex.SetValue(Grid.ColumnSpanProperty, 2);
        alarmFlex.Style = Application.Current.Resources["ConfigurationViewCellFlexStyle"] as Style;

        Label alarmLabel = new Label();
        alarmLabel.Style = Application.Current.Resources["ExpanderLabelStyle"] as Style;
        alarmLabel.SetValue(FlexLayout.GrowProperty, 1f);
        alarmLabel.Text = TranslateExtension.GetValueFromDictionary("AlarmsLabel");

        alarmFlex.Children.Add(alarmLabel);

        Label alarmEventLabel = new Label();
        alarmEventLabel.Style = Application.Current.Resources["ExpanderValueStyle"] as Style;
        alarmEventLabel.Text = TranslateExtension.GetValueFromDictionary("TextNotConfigured");

        DataTrigger alarmEventLabelTextTrigger = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "SensorAlarmConfiguration.IsAlarmEnabled" },
            Value = true
        };

        alarmEventLabelTextTrigger.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = TranslateExtension.GetValueFromDictionary("LabelEventConfigured")
        });
        alarmEventLabel.Triggers.Add(alarmEventLabelTextTrigger);

        DataTrigger alarmEventLabelTextTrigger2 = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "SensorAlarmConfiguration.IsEnabled" },
            Value = false
        };

        alarmEventLabelTextTrigger2.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = TranslateExtension.GetValueFromDictionary("TextNotConfigured")
        });

        alarmEventLabel.Triggers.Add(alarmEventLabelTextTrigger2);
        alarmFlex.Children.Add(alarmEventLabel);

        alarmHeaderGrid.Children.Add(alarmFlex);

        Label alarmExpanderIcon = new Label();
        alarmExpanderIcon.SetValue(Grid.ColumnProperty, 2);
        alarmExpanderIcon.SetValue(Grid.RowProperty, 0);
        alarmExpanderIcon.Style = Application.Current.Resources["ExpanderIconStyle"] as Style;
        alarmExpanderIcon.SetBinding(Element.AutomationIdProperty, new Binding() { StringFormat = "alarmConfiguration-Ch{0}-Expander", Path = "Ordinal" });

        DataTrigger alarmIconTriggerTrue = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "IsExpanded", Source = alarmConfiguration },
            Value = true
        };

        alarmIconTriggerTrue.Setters.Add(new Setter
        {
            Property = Label.TextProperty,
            Value = "\uE03F"
        });
        alarmExpanderIcon.Triggers.Add(alarmIconTriggerTrue);

        DataTrigger alarmIconTriggerFalse = new DataTrigger(typeof(Label))
        {
            Binding = new Binding() { Path = "IsExpanderEnabled" },
            Value = false
        };

        alarmIconTriggerFalse.Setters.Add(new Setter
        {
            Property = Label.IsVisibleProperty,
            Value = false
        });

        alarmExpanderIcon.Triggers.Add(alarmIconTriggerFalse);

        alarmHeaderGrid.Children.Add(alarmExpanderIcon);

        alarmConfiguration.Header = alarmHeaderGrid;

        alarmConfigurationContent.SetBinding(BindableObject.BindingContextProperty, new Binding() { Path = "SensorAlarmConfiguration" });

        alarmConfiguration.Content = alarmConfigurationContent;

        this.mainStack.Children.Add(alarmConfiguration);
        Content = this.mainStack;
    }
}
