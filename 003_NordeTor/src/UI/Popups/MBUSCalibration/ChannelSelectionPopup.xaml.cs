/*
 * Holds the calibration type passed at construction and gives it to each channel-selection view
 * model later set as the popup's binding context.
 */
namespace NordeTor.UI.Popups.MBUSCalibration
{
    using Microsoft.Maui.Controls;
    using NordeTor.UI.ViewModels.MBUSCalibration;
    using LorraVex.Devices.Calibration;

    public partial class ChannelSelectionPopup : BasePopupPage
    {
        private ChannelSelectionPopupViewModel viewModel;
        private CalibrationType _calibrationType;

        public ChannelSelectionPopup(CalibrationType calibrationType)
        {
            _calibrationType = calibrationType;
            ConfigurePopupStyle("PopupLayoutStyle");
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The binding context must be a ChannelSelectionPopupViewModel or this cast throws;
            // this reruns on each context change.
            viewModel = (ChannelSelectionPopupViewModel)BindingContext;
            viewModel.SetCalibrationType(_calibrationType);
        }
    }
}
