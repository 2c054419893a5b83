/*
 * Extends DeviceInfoViewModel with a device's selectable widget channels. Toggling one channel
 * through ChannelSelected and replacing the list through SetSensors both recompute
 * IsChannelSelected, which is true while at least one channel is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using NordeTor.BL.Models;
using NordeTor.UI.Models;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.Devices;
using LorraVex.Devices;

namespace NordeTor.UI.ViewModels.Dashboard
{
    public class DeviceSensorsInfo : DeviceInfoViewModel
    {

        public ICommand ChannelSelected { get; private set; }

        public DeviceSensorsInfo(IDevice device) : base(device)
        {
            Sensors = new List<SelectableData<WidgetChannel>>();
            ChannelSelected = new Command(OnChannelSelected);
        }

        /// <summary>
        /// Example: with two channels and one selected, toggling the selected one clears it and
        /// IsChannelSelected becomes false.
        /// </summary>
        private void OnChannelSelected(object obj)
        {
            (obj as SelectableData<WidgetChannel>).IsSelected = !(obj as SelectableData<WidgetChannel>).IsSelected;
            IsChannelSelected = Sensors.Any(s => s.IsSelected);
        }

        public List<SelectableData<WidgetChannel>> Sensors { get; set; }

        private string _deviceName;

        private bool _isChannelSelected;

        public bool IsChannelSelected { get => _isChannelSelected; set => SetProperty(ref _isChannelSelected, value); }

        internal void SetSensors(List<SelectableData<WidgetChannel>> channelList)
        {
            Sensors = channelList;
            IsChannelSelected = Sensors.Any(s => s.IsSelected);
        }
    }
    
}
