/*
 * Builds the device list's header as a code-built DataTemplate: an organization row, a notice
 * shown during bulk work, the bulk configure and download buttons, and a cancel button. Every
 * control binds to properties of whatever binding context the template receives, so the header
 * follows the view model without code-behind handlers. Styles and converters come from
 * FindStaticResource (page resources, then app resources) or from dynamic resources, and fixed
 * texts come from Translate. The header grid has two columns, and IsBulkOperationInProcess decides
 * which controls in each column are visible.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Internals;
using Microsoft.Maui.Layouts;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Pages
{
    /// <summary>
    /// Page for managing connected devices that have been discovered
    /// </summary>
    public partial class DevicesPage : ContentPage, IBackButtonNavigationAwarePage
    {
        #region Properties

        /// <summary>
        /// Context of the page
        /// </summary>
        public DevicesViewModel? ViewModel { get; private set; }

        #endregion

        #region Templates

        /// <summary>
        /// Builds the header shown above the device list with the organization and bulk operation actions
        /// </summary>
        private DataTemplate CreateDevicesHeaderTemplate()
        {
            // The factory runs each time the template is instantiated, so every header gets new
            // controls and the resource lookups and translations happen at that moment, not when
            // CreateDevicesHeaderTemplate is called.
            return new DataTemplate(() =>
            {
                var rootGrid = new Grid
                {
                    RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star)),
                    RowSpacing = 5,
                    Margin = new Thickness(0),
                    Padding = new Thickness(5, 5, 5, 2)
                };

                // Column 0 (star) holds the organization row and the limit notice, and column 1
                // (auto) holds the bulk buttons and the cancel button. The notice is visible only
                // while IsBulkOperationInProcess is true, while the organization row needs it
                // false through the Inverter resource, so those two never show together.
                var headerGrid = new Grid
                {
                    RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star)),
                    ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                    ColumnSpacing = 5
                };
                Grid.SetRow(headerGrid, 0);

                // Organization row
                var organizationGrid = new Grid
                {
                    ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Star), new ColumnDefinition(GridLength.Auto)),
                    ColumnSpacing = 10
                };
                Grid.SetColumn(organizationGrid, 0);
                // The three values are combined by the converter stored under AllTrueConverter,
                // and the middle one goes through Inverter first. The explicit casts throw if a
                // key holds an object of another type, and pass null through if the key is not
                // found.
                var organizationVisibility = new MultiBinding
                {
                    Converter = (IMultiValueConverter?)FindStaticResource("AllTrueConverter"),
                    Bindings =
                    {
                        new Binding("IsNghlUser"),
                        new Binding("IsBulkOperationInProcess", converter: (IValueConverter?)FindStaticResource("Inverter")),
                        new Binding("DevicesFound")
                    }
                };
                organizationGrid.SetBinding(VisualElement.IsVisibleProperty, organizationVisibility);

                var selectedOrgLabel = new Label
                {
                    AutomationId = "LblSelectedOrg"
                };
                Grid.SetColumn(selectedOrgLabel, 0);
                // SetValue fixes the style found now, while the SetDynamicResource calls further
                // down keep following later changes to the resource under that key.
                selectedOrgLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("LabelOrg"));
                selectedOrgLabel.SetBinding(Label.TextProperty, new Binding("CurrentOrg"));
                organizationGrid.Children.Add(selectedOrgLabel);

                // The button sits in the auto column of the organization grid, so the org label in
                // the star column takes the remaining width.
                var switchOrgButton = new Button
                {
                    Padding = new Thickness(10, 0),
                    AutomationId = "BtnSwitchOrg",
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetColumn(switchOrgButton, 1);
                switchOrgButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasMultipleOrg"));
                // The binding path is spelled exactly as written here and must match the view
                // model property name, or the button gets no command.
                switchOrgButton.SetBinding(Button.CommandProperty, new Binding("SwitchOrgnizationCommand"));
                switchOrgButton.SetValue(VisualElement.StyleProperty, FindStaticResource("ActionButtonStyle"));
                // The text is set once as a plain value from Translate and is not a binding.
                switchOrgButton.SetValue(Button.TextProperty, Translate("LabelSwitchOrg"));
                organizationGrid.Children.Add(switchOrgButton);

                headerGrid.Children.Add(organizationGrid);

                // Notice shown while a bulk operation runs
                var limitLabel = new Label
                {
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(limitLabel, 0);
                limitLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBulkOperationInProcess"));
                limitLabel.SetValue(VisualElement.StyleProperty, FindStaticResource("DeviceHeaderLabel"));
                limitLabel.SetValue(Label.TextProperty, Translate("LoggerLimitMessage"));
                headerGrid.Children.Add(limitLabel);

                // Bulk operation buttons
                var bulkButtonsLayout = new StackLayout
                {
                    Spacing = 5,
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End
                };
                Grid.SetColumn(bulkButtonsLayout, 1);
                // Only this whole layout depends on ShouldShowBluetoothEnabledMessageUmpUsb, while
                // each button inside it also hides during a bulk operation.
                bulkButtonsLayout.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("ShouldShowBluetoothEnabledMessageUmpUsb", converter: (IValueConverter?)FindStaticResource("Inverter")));

                // Both bulk buttons share BulkOperationCommand, and the string CommandParameter
                // ("True" here, "False" for download) tells the command which operation was
                // chosen.
                var bulkConfigureButton = new Button
                {
                    Padding = new Thickness(8),
                    AutomationId = "bulkConfigureBtn",
                    CommandParameter = "True",
                    HorizontalOptions = LayoutOptions.End
                };
                bulkConfigureButton.SetBinding(Button.CommandProperty, new Binding("BulkOperationCommand"));
                bulkConfigureButton.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsBulkOperationInProcess", converter: (IValueConverter?)FindStaticResource("Inverter")));
                bulkConfigureButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
                bulkConfigureButton.SetValue(Button.TextProperty, Translate("BulkConfigure"));
                bulkButtonsLayout.Children.Add(bulkConfigureButton);

                var bulkDownloadButton = new Button
                {
                    Padding = new Thickness(10),
                    AutomationId = "bulkDownloadBtn",
                    CommandParameter = "False",
                    HorizontalOptions = LayoutOptions.End
                };
                bulkDownloadButton.SetBinding(Button.CommandProperty, new Binding("BulkOperationCommand"));
                bulkDownloadButton.SetBinding(VisualElement.IsVisibleProperty,
                    new Binding("IsBulkOperationInProcess", converter: (IValueConverter?)FindStaticResource("Inverter")));
                bulkDownloadButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
                bulkDownloadButton.SetValue(Button.TextProperty, Translate("BulkDownloadLabel"));
                bulkButtonsLayout.Children.Add(bulkDownloadButton);

                headerGrid.Children.Add(bulkButtonsLayout);

                // Cancel button for a running bulk operation
                var cancelButton = new Button
                {
                    Padding = new Thickness(10, 5, 10, 5),
                    Margin = DeviceInfo.Platform == DevicePlatform.MacCatalyst ? new Thickness(0, 0, 0, 8) : new Thickness(0, 0, 0, 2),
                    AutomationId = "bulkDownloadBtn"
                };
                // The cancel button has no CommandParameter, so BulkOperationCommand receives null
                // from it. On MacCatalyst the bottom margin is 8 instead of 2.
                Grid.SetColumn(cancelButton, 1);
                cancelButton.SetDynamicResource(Button.BorderColorProperty, "PrimaryTextColor");
                cancelButton.SetBinding(Button.CommandProperty, new Binding("BulkOperationCommand"));
                // This button becomes visible when the two bulk buttons hide, so column 1 shows
                // either the bulk actions or the cancel button.
                cancelButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsBulkOperationInProcess"));
                cancelButton.SetDynamicResource(VisualElement.StyleProperty, "CancelButtonStyle");
                cancelButton.SetValue(Button.TextProperty, Translate("ButtonNameCancel"));
                headerGrid.Children.Add(cancelButton);

                rootGrid.Children.Add(headerGrid);
                return rootGrid;
            });
        }

        /// <summary>
        /// Looks up a resource in the page resources and then in the application resources
        /// </summary>
        private object? FindStaticResource(string key)
        {
            // Page resources are checked first, so a page entry shadows an application entry with
            // the same key.
            if (Resources.TryGetValue(key, out var value))
                return value;
            // Application.Current can be null, and comparing with true treats that case as not
            // found.
            if (Application.Current?.Resources.TryGetValue(key, out value) == true)
                return value;
            // Callers get null for a missing key, which leaves converters unset or applies no
            // style instead of throwing.
            return null;
        }

        /// <summary>
        /// Resolves a localized text for the given key
        /// </summary>
        private static object Translate(string key)
        {
            // The extension is called through the non-generic IMarkupExtension interface, which
            // returns an object, with a new XamlServiceProvider that carries no services.
            IMarkupExtension extension = new TranslateExtension { Text = key };
            return extension.ProvideValue(new XamlServiceProvider());
        }

        #endregion
    }
}
