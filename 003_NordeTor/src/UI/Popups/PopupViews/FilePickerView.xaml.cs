/*
 * Forwards the popup's close button and list taps to the view model's FileSelectedHandler: null on
 * close, the tapped item otherwise.
 */
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.PopupViews;

public partial class FilePickerView
{
	public FilePickerView()
	{
		InitializeComponent();
	}

	/// <summary>
	/// BindingContext must be a FilePickerPopupViewModel, or the cast gives null and the call
	/// throws.
	/// </summary>
	private async void CloseClicked(object sender, EventArgs e)
	{
		await (BindingContext as FilePickerPopupViewModel)!.FileSelectedHandler(null);
	}

	private async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
	{
		await (BindingContext as FilePickerPopupViewModel)!.FileSelectedHandler(e.Item);
	}
}
