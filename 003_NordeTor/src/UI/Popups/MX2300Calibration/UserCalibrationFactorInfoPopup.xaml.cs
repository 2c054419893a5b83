/*
 * A popup whose title-bar right button runs an async command that closes the dialog through the
 * shared navigation service.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Popups.MX2300Calibration;

public partial class UserCalibrationFactorInfoPopup : BasePopupPage
{
    public AsyncRelayCommand HideInfoPopupCommand { get; private set; }
    
    public UserCalibrationFactorInfoPopup()
    {
        // Must run first, so title exists when its button command is set.
        InitializeComponent();
        HideInfoPopupCommand = new AsyncRelayCommand(HideInfoPopup);
        title.RightButtonCommand = HideInfoPopupCommand;
    }

    private async Task HideInfoPopup()
    {
        await BaseViewModel.NavigationService.HideDialog();
    }
}
