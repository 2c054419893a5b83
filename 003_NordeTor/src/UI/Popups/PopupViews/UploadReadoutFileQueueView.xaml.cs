using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.PopupViews;

/// <summary>
/// View for the readout file upload queue popup. Displays the queue of readout
/// files pending upload, their per-file status, and the upload progress bar.
/// This class contains no view logic other than wiring the Close button to
/// <see cref="BaseViewModel.NavigationService"/> to dismiss the dialog.
/// </summary>
public partial class UploadReadoutFileQueueView : ContentView
{
    public UploadReadoutFileQueueView()
    {
        // Must run first; loads the XAML that defines the queue list, progress bar and close
        // button.
        InitializeComponent();
    }

    /// <summary>
    /// Wired as a Clicked handler, so closing always goes through the shared navigation service,
    /// even when the permission view is shown instead of the queue.
    /// </summary>
    void CloseClicked(object sender, EventArgs e)
    {
        BaseViewModel.NavigationService.HideDialog();
    }
}
