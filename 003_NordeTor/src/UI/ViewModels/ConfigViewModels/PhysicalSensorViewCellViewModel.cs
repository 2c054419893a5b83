/*
 * Holds display and progress state for one physical sensor port and turns two taps into sensor
 * firmware updates. Both commands record an analytics event for the connected device, then resolve
 * DeviceDetailsViewModel from the container and hand it SensorPort. SensorPort must therefore be
 * set before either command runs. The file-picking path passes true as an extra argument. The
 * other properties are plain notifying fields with no logic of their own.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex.Sensors;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class PhysicalSensorViewCellViewModel : ObservableObject
    {
        private ISensorPort _sensorPort;
        private int _index;

        /// <summary>
        /// The port handed to UpdateSensorFirmware; a null value is passed on unchanged.
        /// </summary>
        public ISensorPort SensorPort
        {
            get => _sensorPort;
            set => SetProperty(ref _sensorPort, value);
        }

        public int Index
        {
            get => _index;
            set => SetProperty(ref _index, value);
        }

        public ICommand UpdateFWCommand { get; set; }

        public ICommand PickFileCommand { get; set; }

        public PhysicalSensorViewCellViewModel()
        {
            UpdateFWCommand = new AsyncCommand(SensorFWUpdateTapped);
            PickFileCommand = new AsyncCommand(PickFileTapped);
        }

        /// <summary>
        /// Follows the same path as SensorFWUpdateTapped, but with its own event name and true
        /// passed to UpdateSensorFirmware.
        /// </summary>
        private async Task PickFileTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Pick_FW_File", "Connected", 
                BaseViewModel.GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device));
            // The view model is looked up on every tap rather than stored, so whichever instance
            // the container holds at that moment receives the port.
            await Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>().UpdateSensorFirmware(SensorPort, true);
        }

        /// <summary>
        /// The event is recorded before the update starts, so it is logged even if the update then
        /// fails.
        /// </summary>
        private async Task SensorFWUpdateTapped()
        {
            BaseViewModel.RecordMixpanelEvent("HC_Sensor_Firmware_Update", "Connected",
                BaseViewModel.GetDeviceAnalyticsProperties(GalraLio.Session.ConnectedDevice.Device));
            await Bootstrapper.Container.GetInstance<DeviceDetailsViewModel>().UpdateSensorFirmware(SensorPort);
        }

        private uint _sensorSerialNumber;

        public uint SensorSerialNumber
        {
            get { return _sensorSerialNumber; }
            set
            {
                SetProperty(ref _sensorSerialNumber, value);
            }
        }

        private string _capExpirationDateMessage;
        public string CapExpirationDateMessage
        {
            get { return _capExpirationDateMessage; }
            set
            {
                SetProperty(ref _capExpirationDateMessage, value);
            }
        }

        private short _modelNumber;
        public short ModelNumber
        {
            get { return _modelNumber; }
            set
            {
                SetProperty(ref _modelNumber, value);
            }
        }

        private bool _isFWUpdateAvailable;

        public bool IsFWUpdateAvailable
        {
            get { return _isFWUpdateAvailable; }
            set
            {
                SetProperty(ref _isFWUpdateAvailable, value);
            }
        }

        private bool _isRunning;

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                SetProperty(ref _isRunning, value);
            }
        }

        private float _progress;

        public float Progress
        {
            get { return _progress; }
            set
            {
                SetProperty(ref _progress, value);
            }
        }

        private short _firmwareRevision;

        public short FirmwareRevision
        {
            get
            {
                return _firmwareRevision;
            }
            set
            {
                SetProperty(ref _firmwareRevision, value);
            }
        }
    }
}
