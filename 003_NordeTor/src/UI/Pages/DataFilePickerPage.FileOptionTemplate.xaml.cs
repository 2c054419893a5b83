/*
 * Builds, in code, the visual tree for one file option row on the data file picker page and
 * returns it as an AnimatedBorder. Most bindings use relative paths, so the row expects a file
 * option item as its BindingContext, supplying OptionKey, Option, Icon, Status and similar values.
 * Page-level state reaches the row in two ways: through an ancestor binding context of type
 * DataFilePickerViewModel, and through the element named "Self", whose BindingContext exposes the
 * commands and the delete flag. Theme colors and sizes are attached as dynamic resources where
 * possible, while other lookups go through FindTemplateResource and are read once when the row is
 * built.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels.HoboFileViewer;

namespace NordeTor.UI.Pages
{
    public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
    {
        /// <summary>
        /// Looks the key up in the page's own Resources first and then in the application
        /// resources, so a page-level entry overrides an app-wide one. It returns null when neither
        /// dictionary has the key or when there is no current Application.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;

            // Comparing with true folds the null result of the conditional access into false, so a
            // missing Application falls through to null.
            return Application.Current?.Resources.TryGetValue(key, out value) == true ? value : null;
        }

        /// <summary>
        /// Each call builds a separate tree, so rows never share controls. The grid has a fixed
        /// 40-unit column for the icon or checkbox, a star column for the text, and an Auto column.
        /// Its two Auto rows hold the option text on top and the status line underneath.
        /// </summary>
        private object CreateFileOptionTemplate()
        {
            // Bindings that name this element as their source read BindingContext from it, which
            // is how each row reaches the page-level commands while its own context is the item.
            var self = this.FindByName<object>("Self");

            var container = new AnimatedBorder
            {
                InputTransparent = false,
                Margin = new Thickness(5),
                Padding = new Thickness(5, 0),
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = new CornerRadius(5)
                }
            };
            // Setting both the background and the stroke to the same resource makes the border
            // outline blend into the tile. Because these are dynamic resources, a later change to
            // the resource updates rows that already exist.
            container.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListTileBackgroundColor");
            container.SetDynamicResource(Border.StrokeProperty, "ListTileBackgroundColor");

            var grid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 1),
                ColumnDefinitions =
                {
                    new ColumnDefinition(new GridLength(40)),
                    new ColumnDefinition(GridLength.Star),
                    new ColumnDefinition(GridLength.Auto)
                },
                ColumnSpacing = 5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition(GridLength.Auto),
                    new RowDefinition(GridLength.Auto)
                },
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Automation ids are derived from OptionKey, so every part of a row gets an id that
            // differs only by suffix, for example "_Container" or "_Checkbox".
            grid.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0:S}_Container"));
            grid.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListTileBackgroundColor");

            var iconLabel = new Label
            {
                FontSize = (double)FindTemplateResource("FontSizeIconLarge"),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(iconLabel, 0);
            Grid.SetColumn(iconLabel, 0);
            // FindAncestorBindingContext walks up the visual tree to the first ancestor whose
            // BindingContext is a DataFilePickerViewModel, so the row can read page-wide
            // IsExportMode while its own context stays the item.
            iconLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "IsExportMode",
                converter: (IValueConverter)FindTemplateResource("Inverter"),
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DataFilePickerViewModel))));
            iconLabel.SetDynamicResource(VisualElement.StyleProperty, "FontIconStyle");
            iconLabel.SetBinding(Label.TextProperty, new Binding("Icon"));
            iconLabel.SetDynamicResource(Label.TextColorProperty, "DisabledTextColor");
            grid.Children.Add(iconLabel);

            // The checkbox shares row 0, column 0 with the icon. It binds IsExportMode without the
            // converter that the icon uses, so the two are driven as alternatives in the same
            // cell.
            var checkBox = new CheckBox
            {
                InputTransparent = true,
                WidthRequest = new OnPlatform<double>
                {
                    Default = 25,
                    Platforms =
                    {
                        new On
                        {
                            Platform = ["WinUI", "MacCatalyst"],
                            Value = 32d
                        }
                    }
                },
                Margin = new OnPlatform<Thickness>
                {
                    Default = new Thickness(0),
                    Platforms =
                    {
                        new On
                        {
                            Platform = ["WinUI"],
                            Value = new Thickness(5, 0, 0, 0)
                        },
                        new On
                        {
                            Platform = ["MacCatalyst"],
                            Value = new Thickness(5, 0, 0, 0)
                        }
                    }
                }
            };
            Grid.SetRow(checkBox, 0);
            Grid.SetColumn(checkBox, 0);
            checkBox.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0:S}_Checkbox"));
            // Because the binding is OneWay, the checkbox only mirrors IsCheckVisible and never
            // writes a change back to the item.
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding("IsCheckVisible", BindingMode.OneWay));
            checkBox.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "IsExportMode",
                source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestorBindingContext, typeof(DataFilePickerViewModel))));
            checkBox.SetDynamicResource(CheckBox.ColorProperty, "PrimaryColor");
            grid.Children.Add(checkBox);

            var optionStack = new StackLayout
            {
                Padding = new Thickness(0, 5, 2, 5)
            };
            Grid.SetRow(optionStack, 0);
            Grid.SetColumn(optionStack, 1);
            // The text stack spans both the star and the Auto column, except on WinUI, where it
            // takes only the star column.
            Grid.SetColumnSpan(optionStack, new OnPlatform<int>
            {
                Default = 2,
                Platforms =
                {
                    new On
                    {
                        Platform = ["WinUI"],
                        Value = 1
                    }
                }
            });

            var optionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = new OnPlatform<LineBreakMode>
                {
                    Platforms =
                    {
                        new On
                        {
                            Platform = ["WinUI", "MacCatalyst"],
                            Value = LineBreakMode.TailTruncation
                        },
                        new On
                        {
                            Platform = ["Android", "iOS"],
                            Value = LineBreakMode.WordWrap
                        }
                    }
                }
            };
            optionLabel.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey"));
            AutomationProperties.SetIsInAccessibleTree(optionLabel, true);
            optionLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeLarge");
            optionLabel.SetBinding(Label.TextProperty, new Binding("Option"));
            optionLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryTextColor");
            optionStack.Children.Add(optionLabel);

            var descriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            // This automation id is derived from Option rather than OptionKey, so it follows the
            // display text.
            descriptionLabel.SetBinding(Element.AutomationIdProperty, new Binding("Option", stringFormat: "{0:S}_Desc"));
            descriptionLabel.SetDynamicResource(Label.FontSizeProperty, "FontSizeSmall");
            descriptionLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsDescriptionVisible"));
            descriptionLabel.SetBinding(Label.TextProperty, new Binding("OptionDescription"));
            descriptionLabel.SetDynamicResource(Label.TextColorProperty, "FilePickerDescriptionTextColor");
            optionStack.Children.Add(descriptionLabel);

            grid.Children.Add(optionStack);

            var statusStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 5
            };
            // The status line sits in row 1 and spans columns 1 and 2, right-aligned beneath the
            // option text.
            Grid.SetColumn(statusStack, 1);
            Grid.SetRow(statusStack, 1);
            Grid.SetColumnSpan(statusStack, 2);

            var organizationChip = new Border
            {
                Margin = new Thickness(0, 1, 1, 5),
                Padding = new Thickness(10, 2),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                StrokeShape = new RoundRectangle
                {
                    CornerRadius = new CornerRadius(11)
                }
            };
            organizationChip.SetDynamicResource(VisualElement.BackgroundColorProperty, "ChipBackgroundColor");
            // The chip's visibility follows the Organization string through the
            // "StringToVisibility" resource, so its visibility changes together with the text its
            // label shows.
            organizationChip.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "Organization",
                converter: (IValueConverter)FindTemplateResource("StringToVisibility")));

            var organizationLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = (double)FindTemplateResource("FontSizeSmallest"),
                HorizontalOptions = LayoutOptions.Center,
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = (Style)FindTemplateResource("ModelNumberLabel"),
                VerticalOptions = LayoutOptions.Center
            };
            organizationLabel.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0:S}_Org"));
            organizationLabel.SetBinding(Label.TextProperty, new Binding("Organization"));
            organizationLabel.SetDynamicResource(Label.TextColorProperty, "TertiaryTextColor");
            organizationChip.Content = organizationLabel;
            statusStack.Children.Add(organizationChip);

            var statusLabel = new Label
            {
                Style = (Style)FindTemplateResource("FontIconStyle"),
                FontSize = (double)FindTemplateResource("FontSizeIconExtraLarge"),
                Margin = new Thickness(0, 0, 0, -10)
            };
            statusLabel.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0:S}_StatusIcon"));
            statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
            statusLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(
                "Status",
                converter: (IValueConverter)FindTemplateResource("StringToVisibility")));
            statusLabel.SetBinding(Label.TextColorProperty, new Binding("StatusColor"));

            var statusTap = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            // The command comes from the page's context through "Self", while the "." parameter
            // passes the row's own BindingContext, so the handler receives the tapped item.
            statusTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.FileStatusTappedCommand", source: self));
            statusTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            statusLabel.GestureRecognizers.Add(statusTap);
            statusStack.Children.Add(statusLabel);

            grid.Children.Add(statusStack);

            // The delete grid's visibility follows the page-level IsDeleteIconShowing. Its tap
            // recognizer covers the whole 40-unit-wide grid, which is larger than the glyph it
            // holds.
            var deleteGrid = new Grid
            {
                Padding = new Thickness(0, 5, 0, 5),
                WidthRequest = 40,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteGrid, 0);
            Grid.SetColumn(deleteGrid, 3);
            deleteGrid.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0}-deleteIcon"));
            deleteGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("BindingContext.IsDeleteIconShowing", source: self));

            var deleteTap = new TapGestureRecognizer();
            // As with the status tap, the command comes from the page and the parameter is the
            // item itself.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteCommand", source: self));
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteGrid.GestureRecognizers.Add(deleteTap);

            var deleteLabel = new Label
            {
                Margin = new Thickness(0, 5, 5, 0),
                BackgroundColor = Colors.Transparent,
                FontSize = Microsoft.Maui.Controls.Device.GetNamedSize(
                    DeviceInfo.Platform == DevicePlatform.MacCatalyst ? NamedSize.Medium : NamedSize.Small,
                    typeof(Label)),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)FindTemplateResource("FontAwesomeIconFontStyle"),
                Text = "\uf1f8",
                VerticalOptions = new OnPlatform<LayoutOptions>
                {
                    Default = LayoutOptions.Start,
                    Platforms =
                    {
                        new On
                        {
                            Platform = ["MacCatalyst"],
                            Value = LayoutOptions.Center
                        }
                    }
                },
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(deleteLabel, 0);
            // The glyph's color is a dynamic resource, so it follows changes to
            // ErrorMessageBackgroundColor after the row is built.
            deleteLabel.SetDynamicResource(Label.TextColorProperty, "ErrorMessageBackgroundColor");
            deleteGrid.Children.Add(deleteLabel);

            grid.Children.Add(deleteGrid);

            // The grid becomes the border's only content. The caller receives the border as a
            // plain object.
            container.Content = grid;
            return container;
        }
    }
}
