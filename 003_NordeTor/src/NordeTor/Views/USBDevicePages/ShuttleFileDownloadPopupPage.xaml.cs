/*
 * Popup page that unpacks a file list and a delete-after-download flag from its navigation
 * parameter and passes both to a view model resolved from the LightInject container.
 */
using LightInject;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.USBDeviceViewModels;

namespace NordeTor.UI.Views.USBDevicePages;

public partial class ShuttleFileDownloadPopupPage : BasePopupPage
{
    /// <summary>
    /// Each access calls GetInstance again rather than caching the result.
    /// </summary>
    private ShuttleFileDownloadPageViewModel ShuttleFileDownloadPageViewModel => Bootstrapper.Container.GetInstance<ShuttleFileDownloadPageViewModel>();
    private readonly List<ShuttleDataFile> _shuttleDataFiles;

	public ShuttleFileDownloadPopupPage(object parameter)
	{
		InitializeComponent();

        // The parameter must be a boxed (IEnumerable<ShuttleDataFile>, bool) tuple; any other type
        // or null makes this cast throw.
        var (shuttleDataFiles, shouldDeleteAfterDownload) = ((IEnumerable<ShuttleDataFile> shuttleDataFiles, bool shouldDeleteAfterDownload))parameter;

        // ToList materializes the sequence into a new list, so later changes to a lazy source
        // sequence don't affect it.
        ShuttleFileDownloadPageViewModel.FilesList = shuttleDataFiles.ToList();
        ShuttleFileDownloadPageViewModel.DeleteAfterDownload = shouldDeleteAfterDownload;
    }
}
