/*
 * Code-behind for a config view cell that passes option picks and an upload-data switch to its
 * UploadDataConfigViewCellViewModel binding context, and broadcasts each switch change through the
 * app messenger.
 */
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.Converters;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Models.Options;
using NordeTor.UI.MarkupExtensions;
using NordeTor.UI.ViewModels.ConfigViewModels;
using LorraVex.Devices.Properties;

namespace NordeTor.UI.ViewCells.Config
{
    public partial class UploadDataViewCell : BaseConfigViewCell
    {
        public UploadDataViewCell(Dictionary<string, object> config, List<IDeviceProperty> property ) : base(config, property)
        {
            InitializeComponent();
        }

        private void RadioButtonClickHandler (object sender, OptionSelectEventArgs e)
        {
            var item = e.SelectedOption;
            // Only options whose check mark is visible reach the view model; other selections are
            // ignored.
            if (item.IsCheckVisible)
            {
                ((UploadDataConfigViewCellViewModel)this.BindingContext).OptionSelected(item);
            }
        }

        private void UploadDataSwitchToggled(object sender, ToggledEventArgs e)
        {
            var viewModel = this.BindingContext as UploadDataConfigViewCellViewModel;

            // Switching off hides the data plan info. A missing view model skips only these
            // view-model updates, and the message is still published.
            if (viewModel != null && e?.Value == false)
                viewModel.IsDataPlanInfoVisible = false;

            // A null event argument publishes false.
            GalraLio.AppMessenger.Publish(new UpdateUploadDataVisiblityStatus(e?.Value ?? false));
            // The toggle command runs only when switched on, and only after the visibility message
            // has gone out.
            if (viewModel != null && e?.Value == true)
                viewModel.HandleToggleCommand.Execute(null);
        }
    }
}
