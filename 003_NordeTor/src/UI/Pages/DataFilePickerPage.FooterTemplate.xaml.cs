/*
 * Builds the bulk-export footer as a Grid holding one right-aligned button, whose command,
 * visibility and caption come from bindings on the inherited binding context, so the view model
 * drives all of them.
 */
using NordeTor.UI.ViewModels.HoboFileViewer;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.Pages;

/// <summary>
/// Data File Picker
/// </summary>
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
    private sealed partial class BulkExportFooterTemplate
    {
        internal object LoadDataTemplate()
        {
            var exportButton = new Button
            {
                Margin = new Thickness(5, 2),
                Padding = new Thickness(10, 0),
                AutomationId = "startBulkExportBtn",
            };
            // Bindings name properties by string, so renaming a view model member without updating
            // these strings breaks the link.
            exportButton.SetBinding(Button.CommandProperty, "ProcessBulkExportCommand");
            exportButton.HeightRequest = 40;
            exportButton.HorizontalOptions = LayoutOptions.End;
            exportButton.SetBinding(VisualElement.IsVisibleProperty, "IsFooterVisible");
            // A dynamic resource reapplies the style if the resource is replaced at runtime.
            exportButton.SetDynamicResource(VisualElement.StyleProperty, "ActionButtonStyle");
            exportButton.SetBinding(Button.TextProperty, "SelectedHOBOFilesForExportMessage");

            var footerGrid = new Grid();
            footerGrid.Children.Add(exportButton);
            return footerGrid;
        }
    }
}
