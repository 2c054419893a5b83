/*
 * Builds in code the visual tree for one file entry in a list, binds it to that entry's properties
 * and returns it from LoadDataTemplate. Each tile stacks two layouts in one cell: a details layout
 * with checkbox, file name, device type, launch time, size and a download-status chip, and a
 * compact bad-header layout. Triggers on DeviceType show exactly one of them. A tap anywhere on
 * the tile runs the page view model's FileSelectedCommand with the entry as its parameter. Helper
 * methods build the labelled rows, bound spans, translated text and resource lookups, and the
 * lookups start at root.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Syncfusion.Maui.ListView;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Utilities;
#nullable disable
namespace NordeTor.UI.Views.USBDevicePages
{
    public partial class ShuttleDownloadFilesListPage : ContentPage
    {
        private sealed partial class bcs
        {
            /// <summary>
            /// The page the template belongs to; names and resources are looked up under it.
            /// </summary>
            internal ShuttleDownloadFilesListPage root;

            internal object LoadDataTemplate()
            {
                var fileSelectedGesture = new TapGestureRecognizer();
                // The command lives on the page's view model, not on the item, so the binding is
                // sourced from root, the page itself. If root is null, the source falls back to
                // the item and tapping does nothing.
                fileSelectedGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FileSelectedCommand", source: root));
                // Binding to "." passes the tile's own binding context, the file entry itself, as
                // the command parameter.
                fileSelectedGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                // Column 0 holds the checkbox and column 1 holds the text. The star column 2 takes
                // the leftover width, which pushes the status chip in column 3 to the right edge.
                var fileDetailsGrid = new Grid
                {
                    RowDefinitions = new RowDefinitionCollection(
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto),
                        new RowDefinition(GridLength.Auto)),
                    ColumnDefinitions = new ColumnDefinitionCollection(
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Star),
                        new ColumnDefinition(GridLength.Auto)),
                    AutomationId = "FileDetailsTile",
                    IsVisible = true
                };
                // This trigger and the one on badFileGrid react to the same condition in opposite
                // ways. An empty DeviceType swaps the details layout for the bad-header layout.
                fileDetailsGrid.Triggers.Add(new DataTrigger(typeof(Grid))
                {
                    Binding = new Binding("DeviceType"),
                    Value = "",
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
                });

                var fileCheckBox = new CheckBox { VerticalOptions = LayoutOptions.Center };
                // Spanning all four rows lets the checkbox centre against the whole text block
                // rather than the first row.
                Grid.SetRowSpan(fileCheckBox, 4);
                fileCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked", BindingMode.TwoWay));
                fileCheckBox.SetDynamicResource(CheckBox.ColorProperty, "ActionBGColor");
                // Taps pass through to the tile's gesture, so the box changes only when the
                // entry's IsChecked changes. The two-way binding then keeps the entry and the box
                // in step.
                fileCheckBox.InputTransparent = true;
                fileDetailsGrid.Children.Add(fileCheckBox);

                var fileNameLabel = new Label();
                fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
                fileNameLabel.SetDynamicResource(VisualElement.StyleProperty, "DeviceHeaderLabel");
                fileNameLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
                fileNameLabel.FontAttributes = FontAttributes.Bold;
                Grid.SetRow(fileNameLabel, 0);
                Grid.SetColumn(fileNameLabel, 1);
                // Middle truncation keeps both the start and the end of a long file name visible.
                fileNameLabel.LineBreakMode = LineBreakMode.MiddleTruncation;
                fileDetailsGrid.Children.Add(fileNameLabel);

                fileDetailsGrid.Children.Add(CreateDetailLabel(1, "DeviceType",
                    CreateBoundSpan("DeviceType")));
                // The launch time uses a 12-hour clock with an AM/PM designator, followed by a
                // literal space and the time zone text.
                fileDetailsGrid.Children.Add(CreateDetailLabel(2, "LaunchTime",
                    CreateBoundSpan("LaunchTime", "{0: dd/MM/yyyy hh:mm:ss tt}"),
                    new Span { Text = " " },
                    CreateBoundSpan("TimeZoneString")));
                // The size is shown as is with " KB" appended and is not converted, so 512 gives
                // "512 KB".
                fileDetailsGrid.Children.Add(CreateDetailLabel(3, "FileSize",
                    CreateBoundSpan("FileSize", "{0} KB")));

                var statusChip = new Border
                {
                    Margin = new Thickness(0, 1, 1, 1),
                    Padding = new Thickness(10, 2),
                    StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(11, 11, 11, 11) }
                };
                // With no row set, the chip sits in row 0 beside the file name.
                Grid.SetColumn(statusChip, 3);
                // When IsOffloaded matches neither trigger value, no background is set and the
                // chip keeps its default.
                statusChip.Triggers.Add(new DataTrigger(typeof(Border))
                {
                    Binding = new Binding("IsOffloaded"),
                    Value = "True",
                    Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("ChipBackgroundColor") } }
                });
                statusChip.Triggers.Add(new DataTrigger(typeof(Border))
                {
                    Binding = new Binding("IsOffloaded"),
                    Value = "False",
                    Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("ChipSecondaryBackgroundColor") } }
                });

                var statusLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    AutomationId = "FileStatus"
                };
                // The resource must exist and hold a double. Unboxing a null or another type
                // throws, which stops the tile from being built.
                statusLabel.FontSize = (double)FindResource("FontSizeSmallest");
                statusLabel.HorizontalOptions = LayoutOptions.Center;
                statusLabel.MaxLines = 1;
                statusLabel.TextTransform = TextTransform.Uppercase;
                // If the resource is missing or is not a Style, "as" leaves Style null. Values set
                // directly on this label take precedence over the style's setters either way.
                statusLabel.Style = FindResource("ModelNumberLabel") as Style;
                statusLabel.LineBreakMode = LineBreakMode.TailTruncation;
                // Unlike the values fetched with FindResource, a dynamic resource keeps following
                // later changes to the resource.
                statusLabel.SetDynamicResource(Label.TextColorProperty, "TertiaryTextColor");
                statusLabel.VerticalOptions = LayoutOptions.Center;
                // Both status texts are translated once, while the template is built. The
                // uppercase transform applies to whichever text a trigger sets.
                statusLabel.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsOffloaded"),
                    Value = "True",
                    Setters = { new Setter { Property = Label.TextProperty, Value = Translate("Downloaded") } }
                });
                statusLabel.Triggers.Add(new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("IsOffloaded"),
                    Value = "False",
                    Setters = { new Setter { Property = Label.TextProperty, Value = Translate("NotDownloaded") } }
                });
                statusChip.Content = statusLabel;
                fileDetailsGrid.Children.Add(statusChip);

                // Starts hidden so it shows only through the DeviceType trigger below.
                var badFileGrid = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitionCollection(
                        new ColumnDefinition(GridLength.Auto),
                        new ColumnDefinition(GridLength.Star)),
                    IsVisible = false,
                    AutomationId = "FileDetailsTile"
                };
                badFileGrid.Triggers.Add(new DataTrigger(typeof(Grid))
                {
                    Binding = new Binding("DeviceType"),
                    Value = "",
                    Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = true } }
                });

                var badFileCheckBox = new CheckBox { VerticalOptions = LayoutOptions.Center };
                Grid.SetColumn(badFileCheckBox, 0);
                badFileCheckBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsChecked", BindingMode.TwoWay));
                badFileCheckBox.SetDynamicResource(CheckBox.ColorProperty, "ActionBGColor");
                // Like the details checkbox, this box ignores touches, so taps reach the tile
                // gesture.
                badFileCheckBox.InputTransparent = true;
                badFileGrid.Children.Add(badFileCheckBox);

                var badHeaderLabel = new Label();
                // The translated text serves as the format string. The bank number appears
                // wherever that text places {0}, and does not appear if there is no placeholder.
                badHeaderLabel.SetBinding(Label.TextProperty, new Binding("BankNumber", stringFormat: (string)Translate("BadHeader")));
                badHeaderLabel.FontAttributes = FontAttributes.Bold;
                badHeaderLabel.SetDynamicResource(Label.TextColorProperty, "ErrorBorderColor");
                badHeaderLabel.Padding = new Thickness(20);
                Grid.SetColumn(badHeaderLabel, 1);
                badHeaderLabel.VerticalOptions = LayoutOptions.Center;
                badFileGrid.Children.Add(badHeaderLabel);

                // Both layouts share this grid's single cell, so the one gesture covers whichever
                // layout is visible.
                var tileGrid = new Grid();
                tileGrid.GestureRecognizers.Add(fileSelectedGesture);
                tileGrid.Children.Add(fileDetailsGrid);
                tileGrid.Children.Add(badFileGrid);

                var tile = new AnimatedBorder
                {
                    Margin = new Thickness(5),
                    Padding = new Thickness(5)
                };
                tile.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListTileBackgroundColor");
                // The stroke uses the same resource as the background, so the border outline
                // blends into the tile.
                tile.SetDynamicResource(Border.StrokeProperty, "ListTileBackgroundColor");
                tile.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(5, 5, 5, 5) };
                tile.Content = tileGrid;
                return tile;
            }

            /// <summary>
            /// Builds a "Title : value" label from a bold translated title, a " : " separator and
            /// the given value spans. For the size row this reads as the translated FileSize text,
            /// " : ", then "512 KB". It spans columns 1 to 3 so the text can run under the chip.
            /// </summary>
            private static Label CreateDetailLabel(int row, string titleKey, params Span[] valueSpans)
            {
                var label = new Label();
                label.SetDynamicResource(VisualElement.StyleProperty, "AdvTileLabelStyle");
                label.SetDynamicResource(Label.TextColorProperty, "FilePickerDescriptionTextColor");
                Grid.SetRow(label, row);
                Grid.SetColumn(label, 1);
                Grid.SetColumnSpan(label, 3);

                var titleSpan = new Span();
                titleSpan.SetValue(Span.TextProperty, Translate(titleKey));
                titleSpan.FontAttributes = FontAttributes.Bold;

                var formattedText = new FormattedString();
                formattedText.Spans.Add(titleSpan);
                formattedText.Spans.Add(new Span { Text = " : " });
                // Value spans are appended in argument order, which is how the launch time, space
                // and time zone end up in one line.
                foreach (var valueSpan in valueSpans)
                    formattedText.Spans.Add(valueSpan);
                label.FormattedText = formattedText;
                return label;
            }

            /// <summary>
            /// A null stringFormat shows the bound value's plain text. Otherwise the value is
            /// inserted at {0} of the format.
            /// </summary>
            private static Span CreateBoundSpan(string path, string stringFormat = null)
            {
                var span = new Span();
                span.SetBinding(Span.TextProperty, new Binding(path, stringFormat: stringFormat));
                return span;
            }

            /// <summary>
            /// Runs the translation markup extension the way XAML would, with a fresh service
            /// provider. The result is typed object and must be cast where a string is required.
            /// </summary>
            private static object Translate(string key)
            {
                return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(new XamlServiceProvider());
            }

            /// <summary>
            /// Looks in the page's own resources first, then in the application's, so a page entry
            /// overrides an application entry with the same key. It returns null when neither has
            /// the key or root is not a VisualElement.
            /// </summary>
            private object FindResource(string key)
            {
                if (root is VisualElement page && page.Resources.TryGetValue(key, out var value))
                    return value;
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                    return value;
                return null;
            }
        }
    }
}
