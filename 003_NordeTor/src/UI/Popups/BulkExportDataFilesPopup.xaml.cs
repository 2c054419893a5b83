using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Popups;

/// <summary>
/// Popup page showing the progress and results of a bulk export of data files.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class BulkExportDataFilesPopup : BasePopupPage
{
    /// <summary>
    /// Initializes a new instance of the <see cref="BulkExportDataFilesPopup"/> class.
    /// </summary>
    public BulkExportDataFilesPopup()
    {
        // Builds the compiled XAML layout; the lists, counts and title button text all come from
        // bindings, not code.
        InitializeComponent();
    }
}
