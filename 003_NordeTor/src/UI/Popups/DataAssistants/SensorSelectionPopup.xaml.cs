using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.Models;

namespace NordeTor.UI.Popups.DataAssistants;

/// <summary>
/// Popup for selecting a sensor/channel from a calibration file containing existing calibrations
/// </summary>
public partial class SensorSelectionPopup : BasePopupPage
{
    private SensorSelectionPopupViewModel? viewModel;
    private SensorSelectionInfo? _parsedFileInfo;

    public SensorSelectionPopup(SensorSelectionInfo parsedFileInfo)
    {
        // Kept in a field so the channels can be filled once the view model arrives as the
        // BindingContext.
        _parsedFileInfo = parsedFileInfo;
        
        ConfigurePopupStyle("PopupLayoutStyle");
        InitializeComponent();
    }

    /// <summary>
    /// Updates the channels based on the selected calibration type
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // BindingContext is cast unchecked; it must be a SensorSelectionPopupViewModel before the
        // channel list loads, and each context change reloads the channels from the stored file
        // info.
        viewModel = (SensorSelectionPopupViewModel)BindingContext;
        viewModel.GetChannelListFromCalibrationType(_parsedFileInfo);
    }
}
