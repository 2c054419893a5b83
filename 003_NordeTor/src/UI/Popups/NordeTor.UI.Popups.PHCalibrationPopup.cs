/*
 * Adds a sealed nested PopupState class with an empty constructor to PHCalibrationPopup.
 */
namespace NordeTor.UI.Popups;

public partial class PHCalibrationPopup : global::NordeTor.UI.Popups.BasePopupPage {
	sealed partial class PopupState {
		/// <summary>
		/// Takes no arguments and runs no code of its own.
		/// </summary>
		public PopupState ()
		{
		}
	}
}
