/*
 * Backs a developer page for one connected device. When the page appears, it hands that device to
 * a developer-tools view model taken from the bootstrapper container, and on request it tears the
 * connection down. Services come partly from the constructor and partly from two containers,
 * NorsaFen.Current and the UI bootstrapper. CloseConnection runs a fixed sequence on a thread-pool
 * task: show a progress dialog, hide dialogs, clear the session's device, navigate away, then
 * publish a closing message. By the time the message goes out, the session no longer holds a
 * device.
 */
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Devices;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.DeviceDetails;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Firmware;
using LorraVex.Platform;
using System.Collections.ObjectModel;
using Timer = System.Timers.Timer;
using LorraVex.Sensors;
using NordeTor.UI.Utilities;
using PubSub;

namespace NordeTor.UI.ViewModels
{
    public class DevelopmentDevicesViewModel : BaseViewModel
    {
        private IDevice _connectedDevice;
        private bool _isBusy;
        private DeveloperToolsViewModel _developerToolsViewModel;

        public IDevice ConnectedDevice
        {
            get => _connectedDevice;
            set => SetProperty(ref _connectedDevice, value);
        }
        public bool IsBusy { get => _isBusy; set => SetProperty(ref _isBusy, value); }

        public DeveloperToolsViewModel DeveloperToolsViewModel
        {
            get => _developerToolsViewModel;
            set => SetProperty(ref _developerToolsViewModel, value);
        }

        public ObservableCollection<IOptionItem> AvailableFirmware { get; private set; }

        public bool IsFirmwareUpdating { get; private set; }
        public ConfigurationViewModel ConfigurationViewModel { get; set; }

        private readonly IFirmwareManager _firmwareManager;
        private readonly IFileService _fileService;
        private readonly IPermissionService _permissionService;
        private readonly IPlatformService _platformService;
        private readonly IPlatformInfo _platformInfo;
        private DialogStateChangedMessage _readoutDialogStateChangedMessage = new();
        private Guid _readoutUpdateProcessDialogueID;
        private IApplicationIdleObserverService _applicationIdleObserverService = Utilities.Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
        private Guid _firmwareUpdateProcessDialogueID;

        public DevelopmentDevicesViewModel(IFileService fileService, IPermissionService permissionService, IPlatformService platformService)
        {
            // The firmware manager and platform info are resolved from NorsaFen.Current rather
            // than injected, so they must be registered there before this view model is
            // constructed.
            _firmwareManager = NorsaFen.Current.GetInstance<IFirmwareManager>();
            _fileService = fileService;
            _permissionService = permissionService;
            _platformService = platformService;
            _platformInfo = NorsaFen.Current.GetInstance<IPlatformInfo>();

            // Its ConnectedDevice stays unset here; OnPageAppearing fills it in later.
            DeveloperToolsViewModel = Utilities.Bootstrapper.Container.GetInstance<DeveloperToolsViewModel>();
            AvailableFirmware = new ObservableCollection<IOptionItem>();
            ConfigurationViewModel = new ConfigurationViewModel();
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
        }

        public override void OnDisAppearing()
        {
            base.OnDisAppearing();
        }

        public void OnPageAppearing()
        {
            // This copies the current reference, so ConnectedDevice must be set before the page
            // appears; a later change to ConnectedDevice is not passed on.
            DeveloperToolsViewModel.ConnectedDevice = ConnectedDevice;
            NavigationService.HideDialog();
        }
        internal Task<bool> CloseConnection()
        {
            // Task.Run moves the dialog, session and navigation calls off the caller's thread. The
            // task yields true once every step has finished, and an exception in any step surfaces
            // through the returned task.
            return Task.Run(async () =>
            {
                await DialogService.ShowInderminate(string.Empty, $"{AppResources.MessageDisconnecting}In Dev Device");
                await NavigationService.HideDialog();

                GalraLio.Session.ConnectedDevice = null;
                if (DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst)
                {
                    await NavigationService.NavigateBack();
                }
                else
                {
                    await NavigationService.PopToRoot();
                }

                GalraLio.AppMessenger.Publish(new ClosingDeviceConnectionMessage(false, false));
                return true;
            });
        }
    }
}
