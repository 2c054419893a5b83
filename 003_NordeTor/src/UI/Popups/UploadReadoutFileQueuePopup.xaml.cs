using System.Diagnostics.CodeAnalysis;
using NordeTor.UI.ViewModels.BulkUpload;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.Popups;

public partial class UploadReadoutFileQueuePopup: BasePopupPage
{
	/// <summary>
	/// Popup that shows the readout upload queue for the given view model; the XAML binds queue
	/// status, current file and delete command to it.
	/// </summary>
	public UploadReadoutFileQueuePopup (BulkUploadDataFilesViewModel uploadDataStatusViewModel)
    {
		InitializeComponent();
		
		BindingContext = uploadDataStatusViewModel;
	}

    /// <summary>
    /// Handle the android back button click
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        // Call the base method to ensure necessary behaviors
        base.OnBackButtonPressed();

        // Handle back-button externally (non-awaited)
        CommandUtility.SafeFireAndForget(HideCurrentDialog());

        // Prevent the default back action
        return true;
    }

    /// <summary>
    /// Async void is required by the Clicked event signature.
    /// </summary>
    private async void CloseClicked(object? sender, EventArgs e)
    {
        await HideCurrentDialog();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Storage permission is checked on every binding context change, so both the file list and
        // the grant-permission view reflect the current state.
        if (BindingContext is BulkUploadDataFilesViewModel viewModel)
        {
            // Non blocking: Trigger Storage Permission Check
            CommandUtility.SafeFireAndForget(viewModel.ManageStoragePermission());
        }
    }
}
