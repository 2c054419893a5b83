using Microsoft.Maui.ApplicationModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using NordeTor.UI.Models.Options;
using LorraVex.Common.Enums;
using LorraVex.Devices.Properties;
using LorraVex.Sensors;
using NordeTor.UI.Converters.PIDConverters;
using LorraVex.Utilities;
using NordeTor.UI.Services;
using System.Threading.Tasks;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels.DataAssistants
{
    public class SensorSelectionPopupViewModel : BaseViewModel
    {
        #region private members

        /// <summary>
        ///     To hold channel selection infomation
        /// </summary>
        private ObservableCollection<IOptionItem> _channels;

        /// <summary>
        /// True after proceeding with no channel checked; cleared on appearing and on any pick.
        /// </summary>
        private bool _isError;

        /// <summary>
        ///     Holds the parsed file and the sensor selection made in this popup
        /// </summary>
        private SensorSelectionInfo _sensorSelectionInfo;

        #endregion

        #region Public members

        /// <summary>
        ///     To get/set channels
        /// </summary>
        public ObservableCollection<IOptionItem> Channels
        {
            get => _channels;
            set => SetProperty(ref _channels, value);
        }

        /// <summary>
        ///     To get/set error
        /// </summary>
        public bool IsError
        {
            get => _isError;
            set => SetProperty(ref _isError, value);
        }

        #endregion

        #region Command declarations

        /// <summary>
        ///     Gets/sets close popup command
        /// </summary>
        public ICommand ClosePopupCommand { get; private set; }

        /// <summary>
        ///     Gets/sets proceed click command
        /// </summary>
        public ICommand ProceedClickedCommand { get; private set; }

        /// <summary>
        ///     Gets/sets channel selected command
        /// </summary>
        public ICommand ChannelSelectedCommand { get; private set; }

        #endregion

        #region Constructor

        public SensorSelectionPopupViewModel()
        {
            Channels = new ObservableCollection<IOptionItem>();

            ClosePopupCommand = new AsyncCommand(HideChannelSelectionPopup);
            ProceedClickedCommand = new AsyncCommand(ProceedClicked);
            ChannelSelectedCommand = new Command(ChannelSelected);
        }

        #endregion

        #region Lifecycle methods

        /// <summary>
        ///     On Appearing method called when the page loads
        /// </summary>
        public override void OnAppearing()
        {
            base.OnAppearing();
            // Each time the popup appears it starts without the error shown.
            IsError = false;
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Builds the channel list to select from for the given sensor selection info
        /// </summary>
        /// <param name="parsedFileInfo"></param>
        public void GetChannelListFromCalibrationType(SensorSelectionInfo parsedFileInfo)
        {
            _sensorSelectionInfo = parsedFileInfo;

            // Analog files list pressure channels from the parsed file, ordered by ordinal; any
            // other type lists pulse channels from the device properties. Both end as channel
            // objects so the loop below can look up their sensor ports.
            var selectedChannels = _sensorSelectionInfo.MultipleSensorType == MultipleSensorType.Analog
                ? _sensorSelectionInfo.HOBOParsedFile.Channels.Where(x =>
                        x.SensorType == SensorType.Pressure).OrderBy(x => x.Ordinal)
                    .Select(x => x.AssociatedChannel)
                : _sensorSelectionInfo
                    .HOBOParsedFile.Device!.Properties.Channels
                    .Where(x => x.Value.SensorSpec.SensorType == SensorType.Pulse)
                    .OrderBy(x => x.Value.Ordinal).Select(x => x.Value);

            // With one matching channel or none there is nothing to choose, so the popup closes
            // itself instead of showing a list.
            if (selectedChannels.Count() > 1)
            {
                var channels = new ObservableCollection<IOptionItem>();
                var modelNumberConverter = new SensorPIDToModelNumberConverter();
                foreach (var channel in selectedChannels)
                {
                    var sensorPort = _sensorSelectionInfo.HOBOParsedFile.Device.Properties.SensorPort(channel).Value;
                    channels.Add(new OptionItem
                    {
                        Option = $"{modelNumberConverter.Convert(sensorPort, null, null, null)} {sensorPort.ConnectedSensor.SerialNumber}",
                        Value = channel.Ordinal,
                        IsCheckVisible = false
                    });
                }

                // The whole list is built first and then assigned once on the main thread, so the
                // bound view is updated from the UI thread and sees one complete replacement
                // rather than item-by-item adds.
                MainThread.BeginInvokeOnMainThread(() => { Channels = channels; });
            }
            else
            {
                Task.Run(DialogService.Hide);
            }
        }

        /// <summary>
        ///     Hides channel selection 
        /// </summary>
        private async Task HideChannelSelectionPopup()
        {
            await DialogService.HideAll();
        }

        /// <summary>
        ///     Navigates on with the selected channel, or shows the error
        ///     if no channel has been selected
        /// </summary>
        private async Task ProceedClicked()
        {
            // A checked item counts as the selection; if several are checked, the first in list
            // order is used.
            if (Channels?.Any(x => x.IsCheckVisible) == true)
            {
                var selectedChannel = Channels.First(x => x.IsCheckVisible);
                await NavigateToNextPage((byte)selectedChannel.Value, selectedChannel.Option);
            }
            else
            {
                IsError = true;
            }
        }
        
        
        /// <summary>
        ///     Navigate to respective page based on selection
        /// </summary>
        private async Task NavigateToNextPage(byte ordinal, string selectedOption)
        {
            // The pick is written into the shared info object, which is passed on as the
            // navigation parameter.
            _sensorSelectionInfo.SelectedOrdinal = ordinal;
            _sensorSelectionInfo.SelectedOption = selectedOption;
            // All dialogs, this popup included, are hidden before the next assistant popup is
            // opened.
            await DialogService.HideAll();
            // DigitalTTL goes to the PSC assistant and every other type to the water level
            // assistant, except the two model numbers below, which send DigitalTTL to the USB DO
            // assistant instead.
            var page = _sensorSelectionInfo.MultipleSensorType == MultipleSensorType.DigitalTTL
                ? "PSCAssistantPopup"
                : "WaterLevelAssistantPopup";
            if (_sensorSelectionInfo.MultipleSensorType == MultipleSensorType.DigitalTTL &&
                _sensorSelectionInfo.HOBOParsedFile.Device!.Properties.ModelNumber.Value is 2345 or 297)
            {
                page = "UsbDOAssistantPopup";
            }
            await NavigationService.NavigateToAsync(page, DisplayType.Popup, _sensorSelectionInfo);
        }

        /// <summary>
        ///     Clears the error info if user selects any option
        /// </summary>
        /// <param name="obj"></param>
        private void ChannelSelected(object obj)
        {
            // Any pick clears the error raised by proceeding without a selection.
            IsError = false;
        }

        #endregion
    }
}
