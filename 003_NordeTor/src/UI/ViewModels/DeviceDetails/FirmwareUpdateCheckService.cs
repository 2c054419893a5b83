/*
 * Decides whether a logger firmware update should proceed by checking the host device's battery,
 * the network signal, the logger's battery and the Bluetooth signal strength. ShouldUpdateFirware
 * runs every check, and each check appends a bullet line to a shared message buffer when its
 * condition is weak. The method returns true with an empty string only when no check reports
 * weakness. Otherwise it returns false with a localized warning header followed by the collected
 * bullets. The logger battery percentage and RSSI come from the device, and the platform, network,
 * battery and WiFi services come from the service locators.
 */
using System.Text;
using Microsoft.Maui.Devices;
using NordeTor.BL.Messages;
using NordeTor.UI.Constants;
using NordeTor.UI.Enums;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using LorraVex;
using LorraVex.Devices;
using LorraVex.Platform;
using LorraVex.Platform.Network;
using LorraVex.Utilities;

namespace NordeTor.UI.ViewModels.DeviceDetails
{
    public class FirmwareUpdateCheckService
    {
        private readonly Device _device;

        private readonly DialogStateChangedMessage
            _readoutDialogStateChangedMessage;

        /// <summary>
        /// Shared by the check methods, which each append one bullet per weak condition. Its
        /// contents become the body of the message that ShouldUpdateFirware returns.
        /// </summary>
        private StringBuilder _errorMessage = new StringBuilder();

        private readonly IPlatformInfo _platformInfo;

        public FirmwareUpdateCheckService(
            Device device,
            DialogStateChangedMessage readoutDialogStateChangedMessage)
        {
            _device = device;
            _readoutDialogStateChangedMessage =
                readoutDialogStateChangedMessage;

            _platformInfo =
                NorsaFen.Current
                    .GetInstance<IPlatformInfo>();
        }

        /// <summary>
        ///     Check battery and signal strengths of devices
        /// </summary>
        public async Task<Tuple<bool, string>> ShouldUpdateFirware(bool isCellularNetworkAllowed = false)
        {
            var networkService = NorsaFen
                .Current
                .GetInstance<INetworkService>();

            var isMobileBatteryWeak = IsMobileBaterryWeakForUpdate();
            var isWIFISignalWeak = false;

            // On Windows the WiFi signal is checked only while a WiFi connection profile is
            // active, and on Mac no network check is made. Elsewhere, when cellular use is
            // allowed, a failed reachability check counts as weak, and that path adds no bullet to
            // the message.
            if (DeviceInfo.Current.Platform == DevicePlatform.WinUI)
            {
                if (networkService.ConnectionProfiles.Contains(NetworkProfile.WiFi))
                {
                    isWIFISignalWeak = IsWIFISignalWeak();
                }
            }
            else
            {
                if (_platformInfo.CurrentPlatform == Platform.Mac)
                {
                    isWIFISignalWeak = false;
                }
                else
                {
                    isWIFISignalWeak = isCellularNetworkAllowed
                                   ? !(await networkService.IsReachable("https://www.google.com"))
                                   : IsWIFISignalWeak();
                }
            }


            var isLoggerBatteryWeak = IsLoggerBaterryWeak();
            bool isBLESignalWeak = IsBLESignalWeak();

            // Every check has run by this point, so no later check is skipped once an earlier one
            // reports weakness.
            if(isMobileBatteryWeak || isWIFISignalWeak || isLoggerBatteryWeak || isBLESignalWeak)
            {
                var headerMessage = AppResources.MessageFirmwareUpdateWarning + Environment.NewLine + Environment.NewLine;
                return new Tuple<bool, string>(false, headerMessage + _errorMessage.ToString());
            }
            else
            {
                return new Tuple<bool,string>(true, string.Empty);
            }
        }

        public bool IsMobileBaterryWeakForUpdate()
        {
            var batterService =
                Bootstrapper.Container.GetInstance<
                    IDeviceBatteryService>();

            bool IsBatteryLevelBelowThreashold()
            {
                // ChargeLevel is multiplied by 100 before the comparison, so a level of 0.15
                // becomes 15 against the percentage threshold.
                return batterService.ChargeLevel * 100 < AppConstants.WeakMobileBatteryThreashold;
            }

            var powerState = batterService.State;

            // A charging battery never counts as weak, whatever its level.
            var isMobileBatteryWeak =
                IsBatteryLevelBelowThreashold() &&
                !(powerState == DeviceBatteryState.Charging);


            if (isMobileBatteryWeak)
            {
                _errorMessage.AppendLine($"• {AppResources.MessageWeakMobileBattery}");
                return isMobileBatteryWeak;
            }

            return isMobileBatteryWeak;
        }

        public bool IsWIFISignalWeak()
        {
            // A strength equal to the threshold already counts as weak, unlike the strict
            // comparisons in the logger battery and RSSI checks.
            var isWIFISignalWeak =
                Bootstrapper.Container.GetInstance<IWIFIHelper>()
                    .GetWifiSignalStrength() <= AppConstants.WeakWiFiSignaleStrengthThreashold;
            if(isWIFISignalWeak)
            {
                _errorMessage.AppendLine($"• {AppResources.MessageWeakWiFiSignaleStrength}");
            }

            return isWIFISignalWeak;
        }

        public bool IsLoggerBaterryWeak()
        {
            var isLoggerBaterryWeak = (_device.BatteryPercentage < AppConstants.WeakLoggerBatteryThreashold);

            if(isLoggerBaterryWeak)
            {
                _errorMessage.AppendLine($"• {AppResources.MessageWeakLoggerBattery}");

            }
            return isLoggerBaterryWeak;
        }

        public bool IsBLESignalWeak()
        {
            bool isBLESignalWeak = _device.Rssi < AppConstants.WeakBLESignalStrengthThreashold;

            if (isBLESignalWeak)
            {
                _errorMessage.AppendLine($"• {AppResources.MessageWeakBLESignalStrength}");
            }

            return isBLESignalWeak;
        }
    }
}
