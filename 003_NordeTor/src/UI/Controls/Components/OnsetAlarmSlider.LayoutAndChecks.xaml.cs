/*
 * Builds the alarm slider's layout in code and keeps its two alarm sides consistent.
 * InitializeComponent builds a header with a low side and a high side, then the range slider, then
 * min and max labels, with most bindings pointing at this control's own properties. Each side has
 * a check box, on and off labels, a numeric entry and a description. Each side's check box sets
 * the slider handle for that side. When a check box is cleared, its handler unfocuses the entry
 * and runs PerformChecks, which switches off any enabled side whose entry is empty.
 * CheckWithinRange and WithinRangeValue are public checks of an entered number against the
 * slider's current values.
 */
using NordeTor.UI.Enums;
using System.ComponentModel;
using Microsoft.Maui.Platform;
using System.Linq;
using NordeTor.UI.Converters;
using NordeTor.UI.Effects;
using NordeTor.UI.MarkupExtensions;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;

namespace NordeTor.UI.Controls.Components;

public partial class OnsetAlarmSlider : ContentView, INotifyPropertyChanged
{
    /// <summary>
    /// These are created at the start of InitializeComponent, before any binding needs them,
    /// because each entry's IsEnabled binding uses its side's check box as the source.
    /// </summary>
    private OnsetAlarmSlider Self;
    private CheckBox lowcheckbox;
    private Entry AlarmLowEntry;
    private CheckBox highcheckbox;
    private Entry AlarmHighEntry;
    private OnsetRangeSlider rangeslider;

    /// <summary>
    /// The entry text bindings are one-way with "{0:0.00}", so a LowValue of 3.456 shows as 3.46,
    /// and text typed into an entry never writes back to LowValue or HighValue through the binding.
    /// </summary>
    private void InitializeComponent()
    {
        var inverter = new NegateBooleanConverter();

        Self = this;
        lowcheckbox = new CheckBox();
        AlarmLowEntry = new Entry();
        highcheckbox = new CheckBox();
        AlarmHighEntry = new Entry();
        rangeslider = new OnsetRangeSlider();

        Resources = new ResourceDictionary();
        Resources.Add("Inverter", inverter);

        var root = new StackLayout { Spacing = 0 };

        var headerGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() }
        };

        // Low side
        var lowGrid = new Grid();

        var lowFlex = new FlexLayout
        {
            AlignContent = FlexAlignContent.End,
            AlignItems = FlexAlignItems.Start,
            HorizontalOptions = LayoutOptions.Start,
            JustifyContent = FlexJustify.End,
            Wrap = FlexWrap.Wrap
        };
        lowFlex.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEditable", source: this));
        lowFlex.WidthRequest = FlexWidth();

        lowcheckbox.AutomationId = "lowcheckbox";
        lowcheckbox.CheckedChanged += lowcheckbox_StateChanged;
        lowcheckbox.HorizontalOptions = LayoutOptions.Start;
        lowcheckbox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsLowEnabled", BindingMode.TwoWay, source: this));
        lowcheckbox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSyncFusionSupported", source: this));
        lowcheckbox.WidthRequest = 25;
        lowcheckbox.SetDynamicResource(CheckBox.ColorProperty, "CheckedColor");
        lowFlex.Children.Add(lowcheckbox);

        var lowOnLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.Start
        };
        lowOnLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEnabled", source: this));
        lowOnLabel.SetValue(Label.TextProperty, Translate("LabelBelowTag"));
        lowOnLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        lowOnLabel.VerticalOptions = LayoutOptions.Center;
        lowOnLabel.VerticalTextAlignment = TextAlignment.Center;
        lowFlex.Children.Add(lowOnLabel);

        var lowOffLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand
        };
        lowOffLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEnabled", converter: inverter, source: this));
        lowOffLabel.SetValue(Label.TextProperty, Translate("LabelBelowOffTag"));
        lowOffLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        lowOffLabel.VerticalOptions = LayoutOptions.Center;
        lowOffLabel.VerticalTextAlignment = TextAlignment.Center;
        lowFlex.Children.Add(lowOffLabel);

        AlarmLowEntry.Margin = new Thickness(5, 0, 5, 0);
        AlarmLowEntry.SetValue(KeyBoardTypeEffect.KeyBoardTypeProperty, KeyBoardType.NumbersAndPunctuation);
        AlarmLowEntry.AutomationId = "AlarmLowEntry";
        AlarmLowEntry.Completed += AlarmLowEntry_Completed;
        AlarmLowEntry.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
        AlarmLowEntry.HorizontalOptions = LayoutOptions.Start;
        AlarmLowEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsChecked", source: lowcheckbox));
        AlarmLowEntry.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEnabled", source: this));
        AlarmLowEntry.Keyboard = Keyboard.Numeric;
        AlarmLowEntry.SetBinding(Entry.TextProperty, new Binding("LowValue", BindingMode.OneWay, stringFormat: "{0:0.00}", source: this));
        AlarmLowEntry.Unfocused += AlarmLowEntry_Unfocused;
        AlarmLowEntry.WidthRequest = 85;
        lowFlex.Children.Add(AlarmLowEntry);

        var lowDescLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.StartAndExpand
        };
        lowDescLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEnabled", source: this));
        lowDescLabel.SetBinding(Label.TextProperty, new Binding("SecondaryMinDesc"));
        lowDescLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        lowDescLabel.VerticalOptions = LayoutOptions.Center;
        lowDescLabel.VerticalTextAlignment = TextAlignment.Center;
        lowFlex.Children.Add(lowDescLabel);

        lowGrid.Children.Add(lowFlex);

        var lowUnavailableLabel = new Label
        {
            HorizontalOptions = LayoutOptions.Start,
            HorizontalTextAlignment = TextAlignment.Start
        };
        lowUnavailableLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLowEditable", converter: inverter, source: this));
        lowUnavailableLabel.SetValue(Label.TextProperty, Translate("LabelBelowUnavailable"));
        lowUnavailableLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        lowUnavailableLabel.VerticalTextAlignment = TextAlignment.Center;
        lowGrid.Children.Add(lowUnavailableLabel);

        headerGrid.Children.Add(lowGrid);

        // High side
        var highGrid = new Grid();
        Grid.SetColumn(highGrid, 1);

        var highFlex = new FlexLayout
        {
            AlignContent = FlexAlignContent.End,
            AlignItems = FlexAlignItems.Start,
            HorizontalOptions = LayoutOptions.End
        };
        highFlex.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEditable", source: this));
        highFlex.JustifyContent = FlexJustify.End;
        highFlex.Wrap = FlexWrap.Wrap;
        highFlex.WidthRequest = FlexWidth();

        highcheckbox.AutomationId = "highcheckbox";
        highcheckbox.CheckedChanged += highcheckbox_StateChanged;
        highcheckbox.HorizontalOptions = LayoutOptions.EndAndExpand;
        highcheckbox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsHighEnabled", BindingMode.TwoWay, source: this));
        highcheckbox.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsSyncFusionSupported", source: this));
        highcheckbox.WidthRequest = 25;
        highcheckbox.SetDynamicResource(CheckBox.ColorProperty, "CheckedColor");
        highFlex.Children.Add(highcheckbox);

        var highOnLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.End
        };
        highOnLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEnabled", source: this));
        highOnLabel.SetValue(Label.TextProperty, Translate("LabelAboveTag"));
        highOnLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        highOnLabel.VerticalTextAlignment = TextAlignment.Center;
        highFlex.Children.Add(highOnLabel);

        var highOffLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.End
        };
        highOffLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEnabled", converter: inverter, source: this));
        highOffLabel.SetValue(Label.TextProperty, Translate("LabelAboveOffTag"));
        highOffLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        highOffLabel.VerticalTextAlignment = TextAlignment.Center;
        highFlex.Children.Add(highOffLabel);

        AlarmHighEntry.Margin = new Thickness(5, 0, 5, 0);
        AlarmHighEntry.SetValue(KeyBoardTypeEffect.KeyBoardTypeProperty, KeyBoardType.NumbersAndPunctuation);
        AlarmHighEntry.AutomationId = "AlarmHighEntry";
        AlarmHighEntry.Completed += AlarmHighEntry_Completed;
        AlarmHighEntry.SetDynamicResource(Entry.FontSizeProperty, "FontSizeLarge");
        AlarmHighEntry.HorizontalOptions = LayoutOptions.End;
        AlarmHighEntry.HorizontalTextAlignment = TextAlignment.End;
        AlarmHighEntry.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsChecked", source: highcheckbox));
        AlarmHighEntry.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEnabled", source: this));
        AlarmHighEntry.Keyboard = Keyboard.Numeric;
        AlarmHighEntry.SetBinding(Entry.TextProperty, new Binding("HighValue", BindingMode.OneWay, stringFormat: "{0:0.00}", source: this));
        AlarmHighEntry.Unfocused += AlarmHighEntry_Unfocused;
        AlarmHighEntry.WidthRequest = 85;
        highFlex.Children.Add(AlarmHighEntry);

        var highDescLabel = new Label
        {
            Margin = new Thickness(5, 0, 5, 0),
            HorizontalOptions = LayoutOptions.EndAndExpand,
            HorizontalTextAlignment = TextAlignment.End
        };
        highDescLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEnabled", source: this));
        highDescLabel.SetBinding(Label.TextProperty, new Binding("SecondaryMaxDesc"));
        highDescLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        highDescLabel.VerticalOptions = LayoutOptions.Center;
        highDescLabel.VerticalTextAlignment = TextAlignment.Center;
        highFlex.Children.Add(highDescLabel);

        highGrid.Children.Add(highFlex);

        var highUnavailableLabel = new Label
        {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            HorizontalTextAlignment = TextAlignment.End
        };
        highUnavailableLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsHighEditable", converter: inverter, source: this));
        highUnavailableLabel.SetValue(Label.TextProperty, Translate("LabelAboveUnavailable"));
        highUnavailableLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        highUnavailableLabel.VerticalTextAlignment = TextAlignment.Center;
        highGrid.Children.Add(highUnavailableLabel);

        headerGrid.Children.Add(highGrid);
        root.Children.Add(headerGrid);

        // Range slider
        rangeslider.SetBinding(OnsetRangeSlider.HighValueProperty, new Binding("HighValue", BindingMode.TwoWay, source: this));
        rangeslider.HorizontalOptions = LayoutOptions.FillAndExpand;
        rangeslider.SetBinding(OnsetRangeSlider.IsHighEnabledProperty, new Binding("IsHighEnabled", source: this));
        rangeslider.SetBinding(OnsetRangeSlider.IsLowEnabledProperty, new Binding("IsLowEnabled", source: this));
        rangeslider.SetBinding(OnsetRangeSlider.LowValueProperty, new Binding("LowValue", BindingMode.TwoWay, source: this));
        rangeslider.SetBinding(OnsetRangeSlider.MaxProperty, new Binding("Max", source: this));
        rangeslider.SetBinding(OnsetRangeSlider.MinProperty, new Binding("Min", source: this));
        root.Children.Add(rangeslider);

        // Range limits
        var limitsLayout = new StackLayout
        {
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Orientation = StackOrientation.Horizontal
        };

        var minLabel = new Label
        {
            HorizontalOptions = LayoutOptions.StartAndExpand,
            HorizontalTextAlignment = TextAlignment.Start
        };
        minLabel.SetBinding(Label.TextProperty, new Binding("MinDesc"));
        minLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        minLabel.VerticalOptions = LayoutOptions.Center;
        minLabel.WidthRequest = 150;
        limitsLayout.Children.Add(minLabel);

        var maxLabel = new Label
        {
            HorizontalOptions = LayoutOptions.EndAndExpand,
            HorizontalTextAlignment = TextAlignment.End
        };
        maxLabel.SetBinding(Label.TextProperty, new Binding("MaxDesc"));
        maxLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
        maxLabel.VerticalOptions = LayoutOptions.Center;
        maxLabel.WidthRequest = 150;
        limitsLayout.Children.Add(maxLabel);

        root.Children.Add(limitsLayout);

        Content = root;
    }

    private static double FlexWidth()
    {
        // This sets a separate width for each of UWP, Android and iOS.
        var width = new OnPlatform<double>();
        width.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = 140d });
        width.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = 120d });
        width.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = 100d });
        // The implicit conversion to double picks the entry for the running platform; a platform
        // not listed gets the default double, 0.
        return width;
    }

    private static object Translate(string key)
    {
        // No service provider is passed, so the extension resolves the key on its own.
        return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
    }

    /// <summary>
    /// Performing checks to verify the users inputs and setting the corrected state.
    /// </summary>
    public void PerformChecks ()
    {
        // An enabled side whose field is empty is switched off, and Unit is set to OFF.
        if (IsLowEnabled && (AlarmLowEntry.Text == null || AlarmLowEntry.Text.Length == 0) )
        {
            IsLowEnabled = false;
            // Unit becomes OFF when either side is cleared, even if the other side stays enabled.
            Unit = AlarmUnits.OFF;
        }

        if (IsHighEnabled && (AlarmHighEntry.Text == null || AlarmHighEntry.Text.Length == 0) )
        {
            IsHighEnabled = false;
            Unit = AlarmUnits.OFF;
        }
    }

    /// <summary>
    /// Checks the Value entered in the slider is within its assigned range or not.
    /// </summary>
    public bool CheckWithinRange (double entryvalue, string entry)
    {
        // Example: with LowValue 10, an entry of ("Low", 12) gives true and ("Low", 8) gives
        // false; with HighValue 50, ("High", 40) gives true. Only the exact strings "Low" and
        // "High" are checked.
        var rangerror = false;
        // Returns true when a "Low" entry is above LowValue or a "High" entry is below HighValue.
        // Any other entry string gives false.
        if ( entry == "Low")
        {
            if(entryvalue > LowValue)
            {
                rangerror = true;
                return rangerror;
            }
        }
        else if(entry == "High")
        {
            if(entryvalue < HighValue)
            {
                rangerror = true;
                return rangerror;
            }
        }
        return false;
    }

    /// <summary>
    /// Parks the low limit at Min while its check box is off and restores it when turned back on,
    /// by the same rule as the Syncfusion check box handler.
    /// </summary>
    private void LowEntryEnabled()
    {
        lowcheckbox_StateChanged(lowcheckbox, (Syncfusion.Maui.Buttons.StateChangedEventArgs)null);
    }

    /// <summary>
    /// Parks the high limit at Max while its check box is off and restores it when turned back on.
    /// </summary>
    private void HighEntryEnabled()
    {
        highcheckbox_StateChanged(highcheckbox, (Syncfusion.Maui.Buttons.StateChangedEventArgs)null);
    }

    /// <summary>
    /// Makes the description labels under each side read their texts again after a side was
    /// switched on or off.
    /// </summary>
    private void UpdatesDescription()
    {
        OnPropertyChanged(nameof(SecondaryMinDesc));
        OnPropertyChanged(nameof(SecondaryMaxDesc));
    }

    /// <summary>
    /// Was invoked when low checkbox state was changed.
    /// </summary>
    private void lowcheckbox_StateChanged(object sender, CheckedChangedEventArgs e)
    {
        // Unchecking a side ends its field's editing before the empty-field checks run.
        if (!e.Value)
        {
            AlarmLowEntry.Unfocus();
            PerformChecks();
        }
        // The slider's low handle is enabled while the low checkbox is checked.
        rangeslider.IsLowEnabled = lowcheckbox.IsChecked;
        LowEntryEnabled();
        UpdatesDescription();
    }

    /// <summary>
    /// Was invoked when high checkbox state was changed.
    /// </summary>
    private void highcheckbox_StateChanged(object sender, CheckedChangedEventArgs e)
    {
        if (!e.Value)
        {
            AlarmHighEntry.Unfocus();
            PerformChecks();
        }

        // Same rule as the low side: the high checkbox enables the slider's high handle.
        rangeslider.IsHighEnabled = highcheckbox.IsChecked;
        HighEntryEnabled();
        UpdatesDescription();
    }

    /// <summary>
    /// Restricts the Entry values to maintain within its range.
    /// </summary>
    public double WithinRangeValue(double entryValue, double slidetype)
    {
        // For any non-NaN entryValue, both branches return slidetype.
        var Value = entryValue;
        // Example: (5, 10) returns 10 through the second branch. A NaN entryValue fails both
        // comparisons and comes back unchanged.
        if (entryValue >= slidetype)
        {
            Value = slidetype;
        }
        else if(entryValue <= slidetype)
        {
            Value = slidetype;
        }
        return Value;
    }
}
