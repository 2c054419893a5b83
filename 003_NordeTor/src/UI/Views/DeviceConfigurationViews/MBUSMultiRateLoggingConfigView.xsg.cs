/*
 * Builds in code the card shown for one logging interval: a rounded border around a five-row grid
 * with a title, a logging-or-pause choice, a fixed-interval picker, an optional duration section,
 * a pause-duration section and a delete icon. Most bindings resolve against the card's own item,
 * reading Index, LoggingType, Duration and similar properties. Page-wide values and the delete
 * command are read through the element named "Self" on the owning view. Edits leave the card
 * through event handlers on that view, and each handler gets the item as its command parameter.
 * Both fields must be set before LoadDataTemplate runs, because resource lookup and handler wiring
 * read them.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.MarkupExtensions;
using Syncfusion.Maui.Buttons;

namespace NordeTor.UI.Views.DeviceConfigurationViews
{
    public partial class MBUSMultiRateLoggingConfigView
    {
        private sealed partial class ep
        {
            /// <summary>
            /// The view the card belongs to; its handlers and resources are used by every card.
            /// </summary>
            internal MBUSMultiRateLoggingConfigView root;

            /// <summary>
            /// Elements above the card whose resources are searched before the view's own.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Creates a new, independent element tree on every call and returns its outer
            /// AnimatedBorder. Resource lookups happen while the tree is being built, so a missing
            /// key throws KeyNotFoundException partway through and no card is returned. Every
            /// handler attached here belongs to root, so all cards share the same handler
            /// instances.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var border = new AnimatedBorder();
                var grid = new Grid();
                var logForever = new OnsetSwitch();

                // Each card gets its own name scope rooted at the border, so every card can
                // register "logForever" without the names clashing.
                var nameScope = new NameScope();
                NameScope.SetNameScope(border, nameScope);
                ((INameScope)nameScope).RegisterName("logForever", logForever);
                logForever.StyleId = "logForever";

                // Bindings that use self as their source read "BindingContext.…" from that
                // element, which is how the card reaches page-level values such as MaximumTime,
                // IsBusy and DeleteIntervalClickedCommand instead of values on its own item.
                object self = root.FindByName<object>("Self");

                border.Margin = new Thickness(0, 0, 0, 10);
                border.SetValue(Border.PaddingProperty, new Thickness(5));
                border.SetValue(Border.StrokeShapeProperty, new Microsoft.Maui.Controls.Shapes.RoundRectangle
                {
                    CornerRadius = new CornerRadius(10, 10, 10, 10)
                });
                border.SetDynamicResource(Border.StrokeProperty, "PrimaryColor");
                border.HorizontalOptions = LayoutOptions.FillAndExpand;

                grid.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndGridStyle"));
                grid.RowSpacing = 5;
                grid.ColumnSpacing = 5;
                // The star column holds the content and the auto column holds the delete icon. The
                // five auto rows map to the sections in order: title in row 0, type choice in 1,
                // fixed interval in 2, duration in 3 and pause in 4.
                grid.ColumnDefinitions = new ColumnDefinitionCollection(
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto));
                grid.RowDefinitions = new RowDefinitionCollection(
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto));

                // Title
                var titleLabel = new Label();
                titleLabel.SetBinding(Label.TextProperty, new Binding("Title"));
                titleLabel.FontSize = (double)GetStaticResource("FontSizeSectionHeader");
                Grid.SetColumnSpan(titleLabel, 2);
                grid.Children.Add(titleLabel);

                // Logging type selection
                var logTypeLayout = new StackLayout();
                logTypeLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                Grid.SetRow(logTypeLayout, 1);
                Grid.SetColumnSpan(logTypeLayout, 2);
                // The whole type selector is hidden for the card whose Index matches "1", and the
                // radio group below is also disabled under the same condition. On every other card
                // the choice stays available.
                logTypeLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("Index"),
                    Value = "1",
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
                });

                var logTypeRadio = new SfRadioGroup();
                logTypeRadio.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                // The group's ClassId carries the card's Index, so the shared
                // SfRadioGroup_CheckedChanged handler can read from the sender which card changed.
                // The individual buttons carry the logging type in their own ClassId instead.
                logTypeRadio.SetBinding(Element.ClassIdProperty, new Binding("Index"));
                logTypeRadio.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
                logTypeRadio.CheckedChanged += root.SfRadioGroup_CheckedChanged;
                logTypeRadio.Triggers.Add(new DataTrigger(typeof(SfRadioGroup))
                {
                    Binding = new Binding("Index"),
                    Value = "1",
                    Setters = { new Setter { Property = VisualElement.IsEnabledProperty, Value = false } }
                });

                // The values "1" for logging and "2" for pause are the same strings the section
                // triggers compare LoggingType against. Changing one side without the other would
                // leave a section that never shows.
                var loggingRadioButton = CreateLoggingTypeRadioButton("LabelLogging", "1");
                logTypeRadio.Children.Add(loggingRadioButton);

                var pauseRadioButton = CreateLoggingTypeRadioButton("ButtonNamePause", "2");
                logTypeRadio.Children.Add(pauseRadioButton);

                logTypeLayout.Children.Add(logTypeRadio);
                grid.Children.Add(logTypeLayout);

                // Fixed interval section
                var fixedIntervalLayout = new StackLayout();
                fixedIntervalLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                // The section starts hidden. The trigger shows it only while LoggingType matches
                // "1" and restores the hidden state once the condition stops holding.
                fixedIntervalLayout.IsVisible = false;
                fixedIntervalLayout.Spacing = 5;
                Grid.SetRow(fixedIntervalLayout, 2);
                Grid.SetColumnSpan(fixedIntervalLayout, 2);
                fixedIntervalLayout.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("LoggingType"),
                    Value = "1",
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
                });

                var loggingIntervalLabel = new Label();
                loggingIntervalLabel.SetValue(Label.TextProperty, Translate("TitleLoggingInterval"));
                loggingIntervalLabel.FontSize = (double)GetStaticResource("FontSizeLarge");
                fixedIntervalLayout.Children.Add(loggingIntervalLabel);

                var loggingIntervalPicker = new TimeSpanPicker();
                // The identifier is formatted from Index. For a string Index the N specifier is
                // ignored, so an Index of "2" yields "LoggingInterval2-LoggingInterval". The other
                // pickers, the switch and the delete icon follow the same pattern with different
                // suffixes.
                loggingIntervalPicker.SetBinding(Element.AutomationIdProperty, new Binding("Index", stringFormat: "LoggingInterval{0:N}-LoggingInterval"));
                // Binding to "." passes the whole item as the parameter, so the shared root
                // handler knows which interval's time changed.
                loggingIntervalPicker.SetBinding(TimeSpanPicker.CommandParameterProperty, new Binding("."));
                loggingIntervalPicker.TimeChanged += root.FixedInterval_LoggingTimeChanged;
                loggingIntervalPicker.SetValue(TemplatedView.PaddingProperty, new Thickness(0));
                loggingIntervalPicker.SetValue(View.MarginProperty, new Thickness(5, 0, 0, 0));
                loggingIntervalPicker.SetValue(TimeSpanPicker.IsDaysVisibleProperty, false);
                loggingIntervalPicker.SetValue(TimeSpanPicker.IsSecondsVisibleProperty, true);
                // The picker's own error display is turned off. Errors are shown instead by the
                // label below, which is bound to the item's IsError and Error.
                loggingIntervalPicker.SetValue(TimeSpanPicker.ShouldShowErrorProperty, false);
                loggingIntervalPicker.SetBinding(TimeSpanPicker.TimeProperty, new Binding("LoggingInterval"));
                // The upper limit comes from the page context through self, so it is the same for
                // every card. The duration pickers take their limits from each item instead.
                loggingIntervalPicker.SetBinding(TimeSpanPicker.MaximumTimeProperty, new Binding("BindingContext.MaximumTime", source: self));
                fixedIntervalLayout.Children.Add(loggingIntervalPicker);

                var errorLabel = new Label();
                errorLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeSmall");
                errorLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsError"));
                errorLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
                errorLabel.VerticalOptions = LayoutOptions.Fill;
                errorLabel.SetBinding(Label.TextProperty, new Binding("Error"));
                errorLabel.SetDynamicResource(Label.TextColorProperty, "RedColor");
                fixedIntervalLayout.Children.Add(errorLabel);

                grid.Children.Add(fixedIntervalLayout);

                // Logging duration section
                var durationSection = new StackLayout();
                durationSection.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                durationSection.IsVisible = false;
                durationSection.Spacing = 5;
                Grid.SetRow(durationSection, 3);
                Grid.SetColumnSpan(durationSection, 2);
                // Both conditions must hold before the section appears: the type must match "1"
                // and IsLoggingDurationVisible must match "True". If either fails, the section
                // goes back to its initial hidden state.
                durationSection.Triggers.Add(new MultiTrigger(typeof(StackLayout))
                {
                    Conditions =
                    {
                        new BindingCondition { Binding = new Binding("LoggingType"), Value = "1" },
                        new BindingCondition { Binding = new Binding("IsLoggingDurationVisible"), Value = "True" }
                    },
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
                });

                var setDurationLayout = new StackLayout();
                setDurationLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                setDurationLayout.Spacing = 5;
                setDurationLayout.Orientation = StackOrientation.Horizontal;

                var setDurationLabel = new Label();
                setDurationLabel.SetValue(Label.TextProperty, Translate("DurationSetConfirmationLabel"));
                setDurationLabel.FontSize = (double)GetStaticResource("FontSizeTitle");
                setDurationLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                setDurationLabel.VerticalOptions = LayoutOptions.Center;
                setDurationLayout.Children.Add(setDurationLabel);

                // The switch is two-way linked to the item through its IsToggled binding, and
                // every toggle is also reported to root.SetDuration_Toggled with the item as
                // parameter.
                logForever.SetBinding(OnsetSwitch.IsToggledProperty, new Binding("ShouldAddDuration"));
                logForever.SetBinding(Element.AutomationIdProperty, new Binding("Index", stringFormat: "LoggingInterval{0:N}-ShouldSetDuration"));
                logForever.SetValue(OnsetSwitch.OnTextProperty, Translate("ButtonNameYes"));
                logForever.SetValue(OnsetSwitch.OffTextProperty, Translate("ButtonNameNo"));
                logForever.SetBinding(OnsetSwitch.CommandParameterProperty, new Binding("."));
                logForever.Toggled += root.SetDuration_Toggled;
                logForever.HorizontalOptions = LayoutOptions.End;
                setDurationLayout.Children.Add(logForever);

                durationSection.Children.Add(setDurationLayout);

                var durationLayout = new StackLayout();
                durationLayout.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                durationLayout.Spacing = 5;
                // Visibility is bound to the switch itself, not to the item, so the duration
                // picker appears and disappears with the switch's own IsToggled state.
                durationLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsToggled", source: logForever));

                var durationLabel = new Label();
                durationLabel.SetValue(Label.TextProperty, Translate("LabelDuration"));
                durationLabel.FontSize = (double)GetStaticResource("FontSizeLarge");
                durationLayout.Children.Add(durationLabel);

                var durationPicker = new TimeSpanPicker();
                durationPicker.SetBinding(Element.AutomationIdProperty, new Binding("Index", stringFormat: "LoggingInterval{0:N}-LoggingDuration"));
                durationPicker.SetBinding(TimeSpanPicker.CommandParameterProperty, new Binding("."));
                durationPicker.TimeChanged += root.FixedInterval_DurationTimeChanged;
                durationPicker.SetValue(TemplatedView.PaddingProperty, new Thickness(0));
                durationPicker.SetValue(View.MarginProperty, new Thickness(5, 0, 0, 0));
                durationPicker.SetValue(TimeSpanPicker.IsDaysVisibleProperty, false);
                durationPicker.SetValue(TimeSpanPicker.IsSecondsVisibleProperty, true);
                durationPicker.SetBinding(TimeSpanPicker.TimeProperty, new Binding("Duration"));
                durationPicker.SetBinding(TimeSpanPicker.MaximumTimeProperty, new Binding("MaxDuration"));
                // Only this picker has a lower limit. The pause-duration picker sets only a
                // maximum.
                durationPicker.SetBinding(TimeSpanPicker.MinimumTimeProperty, new Binding("MinimumDuration"));
                durationLayout.Children.Add(durationPicker);

                var warningLabel = new Label();
                warningLabel.SetBinding(Label.TextProperty, new Binding("IntervalsWarningMessage"));
                // The same message string drives both the text and the visibility, with visibility
                // passing through the "StringVisibility" converter resource.
                warningLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IntervalsWarningMessage", converter: (IValueConverter)GetStaticResource("StringVisibility")));
                warningLabel.FontSize = (double)GetStaticResource("FontSizeMedium");
                durationLayout.Children.Add(warningLabel);

                durationSection.Children.Add(durationLayout);
                grid.Children.Add(durationSection);

                // Pause duration section
                var pauseSection = new StackLayout();
                pauseSection.SetValue(VisualElement.StyleProperty, GetStaticResource("EndToEndStackLayoutStyle"));
                // This section needs LoggingType to match "2", while the fixed and duration
                // sections need "1". At most one kind of section is visible at a time, and a
                // LoggingType matching neither value shows none of them.
                pauseSection.IsVisible = false;
                pauseSection.Spacing = 5;
                Grid.SetRow(pauseSection, 4);
                Grid.SetColumnSpan(pauseSection, 2);
                pauseSection.Triggers.Add(new DataTrigger(typeof(StackLayout))
                {
                    Binding = new Binding("LoggingType"),
                    Value = "2",
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
                });

                var pauseDurationLabel = new Label();
                pauseDurationLabel.SetValue(Label.TextProperty, Translate("LabelDuration"));
                pauseDurationLabel.FontSize = (double)GetStaticResource("FontSizeLarge");
                pauseSection.Children.Add(pauseDurationLabel);

                var pauseDurationPicker = new TimeSpanPicker();
                pauseDurationPicker.SetBinding(Element.AutomationIdProperty, new Binding("Index", stringFormat: "LoggingInterval{0:N}-PauseDuration"));
                pauseDurationPicker.SetBinding(TimeSpanPicker.CommandParameterProperty, new Binding("."));
                pauseDurationPicker.TimeChanged += root.PauseInterval_DurationTimeChanged;
                pauseDurationPicker.SetValue(TemplatedView.PaddingProperty, new Thickness(0));
                pauseDurationPicker.SetValue(View.MarginProperty, new Thickness(5, 0, 0, 0));
                pauseDurationPicker.SetValue(TimeSpanPicker.IsDaysVisibleProperty, false);
                pauseDurationPicker.SetValue(TimeSpanPicker.IsSecondsVisibleProperty, true);
                // The pause picker binds the same Duration and MaxDuration properties as the
                // logging-duration picker, but it reports changes to a different handler,
                // PauseInterval_DurationTimeChanged.
                pauseDurationPicker.SetBinding(TimeSpanPicker.TimeProperty, new Binding("Duration"));
                pauseDurationPicker.SetBinding(TimeSpanPicker.MaximumTimeProperty, new Binding("MaxDuration"));
                pauseSection.Children.Add(pauseDurationPicker);

                grid.Children.Add(pauseSection);

                // Delete interval icon
                var deleteLabel = new Label();
                deleteLabel.SetBinding(Element.AutomationIdProperty, new Binding("Index", stringFormat: "LblDeleteLoggingInterval{0:N}"));
                // The icon is disabled while the page context reports IsBusy, with the "Inverter"
                // converter turning that flag into IsEnabled.
                deleteLabel.SetBinding(VisualElement.IsEnabledProperty, new Binding("BindingContext.IsBusy", converter: (IValueConverter)GetStaticResource("Inverter"), source: self));
                // The icon sits in the auto column and spans all five rows, so it stays beside the
                // content whichever sections are visible.
                Grid.SetRowSpan(deleteLabel, 5);
                Grid.SetColumn(deleteLabel, 1);
                deleteLabel.SetDynamicResource(VisualElement.StyleProperty, "FontIconStyle");
                deleteLabel.TextColor = Colors.Red;
                // The text is a single icon-font character, drawn through the FontIconStyle
                // dynamic resource.
                deleteLabel.Text = "\uE00B";
                deleteLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDeleteVisible"));
                deleteLabel.FontSize = 30;
                deleteLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                deleteLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;

                var deleteTap = new TapGestureRecognizer();
                // The command comes from the page context, while the parameter is this card's
                // item, so one shared command can delete any interval.
                deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteIntervalClickedCommand", source: self));
                deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                deleteTap.NumberOfTapsRequired = 1;
                deleteLabel.GestureRecognizers.Add(deleteTap);

                grid.Children.Add(deleteLabel);

                border.Content = grid;
                return border;
            }

            /// <summary>
            /// Builds one option for the type selector. The button starts unchecked and becomes
            /// checked only while the item's LoggingType matches loggingType. When LoggingType
            /// changes, the old option's trigger reverts it to unchecked and the new option's
            /// trigger checks it.
            /// </summary>
            private SfRadioButton CreateLoggingTypeRadioButton(string textKey, string loggingType)
            {
                var radioButton = new SfRadioButton();
                radioButton.SetValue(ToggleButton.TextProperty, Translate(textKey));
                radioButton.SetValue(ToggleButton.FontSizeProperty, (double)GetStaticResource("FontSizeMedium"));
                // This explicit false is the value a trigger restores when its condition stops
                // holding.
                radioButton.SetValue(SfRadioButton.IsCheckedProperty, false);
                // The logging type travels in ClassId so code handling the group's change event
                // can tell which option was chosen.
                radioButton.ClassId = loggingType;
                radioButton.SetDynamicResource(ToggleButton.TextColorProperty, "PrimaryTextColor");
                radioButton.SetDynamicResource(ToggleButton.CheckedColorProperty, "PrimaryColor");
                radioButton.SetDynamicResource(ToggleButton.UncheckedColorProperty, "PrimaryColor");
                radioButton.Triggers.Add(new DataTrigger(typeof(SfRadioButton))
                {
                    Binding = new Binding("LoggingType"),
                    Value = loggingType,
                    Setters = { new Setter { Property = SfRadioButton.IsCheckedProperty, Value = true } }
                });
                return radioButton;
            }

            /// <summary>
            /// Runs the TranslateExtension markup extension outside XAML with a fresh service
            /// provider and returns its result as a plain object, ready to be assigned to a Text
            /// property.
            /// </summary>
            private static object Translate(string key)
            {
                return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(new XamlServiceProvider());
            }

            /// <summary>
            /// Searches for a resource in three places in order and returns the first match: each
            /// VisualElement in parentValues, in array order, then root's resources, then the
            /// current application's resources. For example, a key defined in both a parent and the
            /// application resolves to the parent's value. If no source has the key, the method
            /// throws KeyNotFoundException naming the key.
            /// </summary>
            private object GetStaticResource(string key)
            {
                // parentValues must not be null, because iterating a null array throws. Entries
                // that are not VisualElement are skipped without being searched.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out var parentValue))
                    {
                        return parentValue;
                    }
                }

                if (root.Resources.TryGetValue(key, out var rootValue))
                {
                    return rootValue;
                }

                // The application level is consulted only when an application instance exists.
                // Without one, a key not found in the parents or root goes straight to the
                // exception.
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var applicationValue))
                {
                    return applicationValue;
                }

                throw new KeyNotFoundException($"Resource not found for key \"{key}\"");
            }
        }
    }
}
