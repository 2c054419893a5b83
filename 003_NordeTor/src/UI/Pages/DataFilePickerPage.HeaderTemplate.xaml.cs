/*
 * Builds in code the header row of the data file picker page: a two-column grid with a "select
 * file" label on the left and a stack of export and cancel buttons on the right. Each element's
 * visibility and commands are bound by path to the page's binding context. The IsExportMode flag
 * switches between the label plus cancel button and the export button, while IsHOBOFilePresent
 * hides the whole button column. Texts come from Translate.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages;

public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
    /// <summary>
    /// Returns a new view tree on each call, so each caller gets its own grid and bindings.
    /// </summary>
    private object LoadDataTemplate()
    {
        var grid = new Grid
        {
            RowDefinitions = { new RowDefinition(Microsoft.Maui.GridLength.Auto) },
            ColumnDefinitions = { new ColumnDefinition(Microsoft.Maui.GridLength.Star), new ColumnDefinition(Microsoft.Maui.GridLength.Star) },
            HeightRequest = 40,
            Padding = new Thickness(8, 0),
            Margin = new Thickness(0, 5),
        };
        Grid.SetRow(grid, 0);

        var selectFileLabel = new Label
        {
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.FillAndExpand,
        };
        Grid.SetRow(selectFileLabel, 0);
        Grid.SetColumn(selectFileLabel, 0);
        // The label shows only in export mode, alongside the cancel button, while the export
        // button shows outside it.
        selectFileLabel.SetBinding(VisualElement.IsVisibleProperty, "IsExportMode");
        selectFileLabel.SetDynamicResource(VisualElement.StyleProperty, "DeviceHeaderLabel");
        selectFileLabel.SetValue(Label.TextProperty, Translate("DataFilePickerSelectFile"));
        grid.Children.Add(selectFileLabel);

        // The stack hides both buttons together whenever IsHOBOFilePresent is false, regardless of
        // export mode.
        var buttonStack = new StackLayout
        {
            VerticalOptions = LayoutOptions.CenterAndExpand,
            AutomationId = "exportBtn",
        };
        Grid.SetRow(buttonStack, 0);
        Grid.SetColumn(buttonStack, 1);
        buttonStack.SetBinding(VisualElement.IsVisibleProperty, "IsHOBOFilePresent");

        var exportButton = new Button
        {
            Style = (Style)this.Resources["ActionButtonStyle"],
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.End,
            Padding = new Thickness(10, 0),
        };
        exportButton.SetBinding(Button.CommandProperty, "ExportCommand");
        // Passing IsExportMode through the Inverter converter makes this button visible exactly
        // when the cancel button is hidden.
        exportButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExportMode", converter: (IValueConverter)this.Resources["Inverter"]));
        exportButton.SetValue(Button.TextProperty, Translate("DataFileExportAndShare"));
        buttonStack.Children.Add(exportButton);

        var cancelButton = new Button
        {
            Style = (Style)this.Resources["CancelButtonStyle"],
            VerticalOptions = LayoutOptions.Center,
            Padding = new Thickness(10, 0),
            HorizontalOptions = LayoutOptions.End,
        };
        cancelButton.SetDynamicResource(Button.BorderColorProperty, "PrimaryTextColor");
        cancelButton.SetBinding(Button.CommandProperty, "CancelCommand");
        cancelButton.SetBinding(VisualElement.IsVisibleProperty, "IsExportMode");
        cancelButton.SetValue(Button.TextProperty, Translate("ButtonNameCancel"));
        buttonStack.Children.Add(cancelButton);

        grid.Children.Add(buttonStack);

        return grid;
    }

    private static object Translate(string key)
    {
        // The extension is evaluated directly with an empty service provider, outside XAML
        // parsing, and its result is returned as is.
        return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(new XamlServiceProvider());
    }
}
