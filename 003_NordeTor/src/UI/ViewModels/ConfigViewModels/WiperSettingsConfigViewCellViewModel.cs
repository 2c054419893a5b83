/*
 * Backs the wiper settings cell of the device configuration screen: it loads two park positions
 * and the full-wipe and single-pass flags from the connected device's properties, and writes them
 * back through SaveProperty whenever a setter runs outside initialization. Park positions are
 * checked against the inclusive range 15 to 345 before anything is written. On leaving view mode
 * the cell subscribes to the device's current-position and test-in-progress properties, and
 * Takedown removes those subscriptions. A test wipe runs through ExecuteTestWipeAsync after
 * validation and user confirmation; while a test is reported in progress, StartOrStopTesting
 * pauses the keep-alive task and polls wiper status once a second.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NordeTor.BL.Helpers;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Utilities;
using NordeTor.UI.Resources;
using NordeTor.BL.Models;
using NordeTor.BL.Messages;
using LorraVex.Devices;
using LorraVex.Devices.Properties;
using WeakReferenceMessenger = CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger;
using LorraVex.Commands;
using LorraVex.Common;
using System.Runtime.CompilerServices;
using LightInject;
using Microsoft.Maui;

namespace NordeTor.UI.ViewModels.ConfigViewModels
{
    public class WiperSettingsConfigViewCellViewModel : ConfigViewCellViewModel
    {
        private bool _isSinglePass = false;
        private bool _isFullWipe = false;
        private bool _isTesting = false;
        /// <summary>
        /// Guards against subscribing to the device properties twice when the view mode changes
        /// more than once; it is cleared in Takedown.
        /// </summary>
        private bool isPropSubscribed = false;
        /// <summary>
        /// While true, the property setters only store values, so loading defaults from the device
        /// does not immediately write them back.
        /// </summary>
        private bool isInitializing = false;

        public double CurrentPosition
        {
            get {
                return _currPos;
            }
            set {
                SetProperty(ref _currPos, value);
            }
        }

        public bool IsCurrentPosAnimationEnabled
        {
            get {
                return _isCurrentPosAnimationEnabled;
            }
            set {
                SetProperty(ref _isCurrentPosAnimationEnabled, value);
            }
        }

        public double ParkPosition1
        {
            get {
                return _parkPos1;
            }
            set {
                SetProperty(ref _parkPos1, value);
                // Each edit outside initialization saves all four wiper values together, not just
                // this one.
                if (!isInitializing)
                {
                    SaveProperty();
                }
            }
        }

        public double ParkPosition2
        {
            get {
                return _parkPos2;
            }
            set {
                SetProperty(ref _parkPos2, value);
                if (!isInitializing)
                {
                    SaveProperty();
                }
            }
        }

        public bool IsSinglePass
        {
            get {
                return _isSinglePass;
            }
            set {
                SetProperty(ref _isSinglePass, value);
                if(!isInitializing)
                {
                    SaveProperty();
                }
            }
        }
        

        public bool IsFullWipe
        {
            get {
                return _isFullWipe;
            }
            set {
                SetProperty(ref _isFullWipe, value);
                if (!isInitializing)
                {
                    SaveProperty();
                }
            }
        }

        public bool IsTestInProgress
        {
            get {
                return _isTesting;
            }
            set {
                // The test-start path runs only on a real change, so a repeated true from the
                // device does not start a second polling loop.
                if (_isTesting != value)
                {
                    SetProperty(ref _isTesting, value);
                    // Only a change to true starts anything, and the returned task is not awaited.
                    // A change to false just clears _isTesting, which ends the polling loop on its
                    // next check.
                    if(value)
                        StartOrStopTesting(value);
                }

                SetProperty(ref _isTesting, value);
            }
        }


        /// <summary>
        /// These defaults apply only until SetDefaultValues overwrites them from the device in the
        /// constructor.
        /// </summary>
        private double _parkPos1 = 45;
        private double _parkPos2 = 270;
        private double _currPos = 100;
        private bool _isCurrentPosAnimationEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="WiperSettingsConfigViewCellViewModel"/> class.
        /// </summary>
        /// <param name="config">Config.</param>
        /// <param name="deviceProperties">Device properties.</param>
        public WiperSettingsConfigViewCellViewModel (Dictionary<string, object> config, List<IDeviceProperty> deviceProperties) : base(config, deviceProperties)
        {
            // Brackets SetDefaultValues so the setters it uses skip SaveProperty.
            isInitializing = true;
            SetDefaultValues();
            isInitializing = false;
        }

        protected override void ViewModeChanged(ConfigurationViewModeChangedMessage obj)
        {
            base.ViewModeChanged(obj);
            // Subscriptions are made only in edit mode and only once; the null-conditional skips
            // the call when the device lookup yields null.
            if (!IsViewMode && !isPropSubscribed)
            {
                ((IDeviceProperty<double>)GalraLio.Session.ConnectedDevice.Device["CurrentWiperPosition"])?.Subscribe(CurrentWiperPositionChanged);
                ((IDeviceProperty<bool>)GalraLio.Session.ConnectedDevice.Device["IsTestInProgress"])?.Subscribe(IsTestInProgressChanged);
                isPropSubscribed = true;
            }
        }

        public async Task<bool> ExecuteTestWipeAsync()
        {
            // Validation runs before the confirmation dialog, so an invalid park position never
            // prompts the user.
            var valid = Validate();

            if (valid)
            {
                valid = await ObstructionClearConfirmationAsync();
            }
            if (valid)
            {
                // Park positions are cast to ushort, which drops any fractional part, so 45.7 is
                // sent as 45.
                CommandTESTWIPE commandTestWipe = new CommandTESTWIPE(LorraVex.NorsaFen.Current.Logger, (ushort)this.ParkPosition1, (ushort)this.ParkPosition2, this.IsFullWipe, this.IsSinglePass);
                await ((LorraVex.Devices.Device)GalraLio.Session.ConnectedDevice.Device).ExecuteCommand(commandTestWipe);
                var dialogService = NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<IDialogService>();

                // On detected interference the user is asked whether to stop; only a yes answer
                // calls StopLogging, and its boolean result selects the success or failure
                // message.
                if (commandTestWipe.CommandStatus == (USeriesCommandStatusCode.InterferenceDetected))
                {
                    await dialogService.ShowMessage(AppResources.TestWipeFailedTitle, AppResources.WiperShouldBeStoppedMessage, string.Empty, AppResources.ButtonNameYes, AppResources.ButtonNo, async (e) => {
                        if (e == true)
                        {
                            if(await ((LorraVex.Devices.Device)GalraLio.Session.ConnectedDevice.Device).StopLogging())
                            {
                                await dialogService.ShowMessage(AppResources.WiperStoppedTitle, AppResources.WiperStoppedMessage, String.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center, false);
                            }
                            else
                            {
                                await dialogService.ShowMessage(AppResources.WiperStoppedFailedTitle, AppResources.WiperStoppedFailedMessage, String.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center, false);
                            }
                        }

                    }, TextAlignment.Center);
                }
                else if (commandTestWipe.CommandStatus == (USeriesCommandStatusCode.STATUS_FULL))
                {

                    await dialogService.ShowMessage(AppResources.TestWipeFailedTitle, AppResources.WiperBusyMessage, String.Empty, AppResources.ButtonNameOk, null, TextAlignment.Center, false);
                }
                else if (commandTestWipe.CommandStatus == (USeriesCommandStatusCode.STATUS_INVALID_PARAMETER))
                {
                    await dialogService.ShowMessage(AppResources.TestWipeFailedTitle, AppResources.WiperIncorrectParameterMessage, AppResources.WiperIncorrectParameterDescription, AppResources.ButtonNameOk, null, TextAlignment.Center, false);
                }

                // Any status other than STATUS_OK returns false, including statuses that show no
                // dialog.
                return commandTestWipe.CommandStatus == (USeriesCommandStatusCode.STATUS_OK);
            }
            else
            {
                return false;
            }
        }

        private async Task<bool> ObstructionClearConfirmationAsync()
        {
            // Turns the dialog's callback into an awaitable result; TrySetResult keeps a repeated
            // callback from throwing.
            TaskCompletionSource<bool> tcs = new TaskCompletionSource<bool>();
            await NordeTor.UI.Utilities.Bootstrapper.Container.GetInstance<IDialogService>().ShowMessage(AppResources.WiperObstructionTitle, AppResources.WiperObstructionInfoMessage, String.Empty, AppResources.ButtonNameConfirm, AppResources.ButtonNameCancel, (e) => {
                tcs.TrySetResult(e);
            }, TextAlignment.Center);

            // Completes with the button the user chose, so true means the user confirmed.
            return await tcs.Task;
        }

        public override void SetDefaultValues()
        {
            base.SetDefaultValues();

            var props = GalraLio.Session.ConnectedDevice.Device;

            // Each value goes through ToString and Convert, so a device value whose text is not a
            // number or boolean throws here.
            CurrentPosition = Convert.ToDouble(props["CurrentWiperPosition"].ToString());
            ParkPosition1 = Convert.ToDouble(props["ParkPosition1"].ToString());
            ParkPosition2 = Convert.ToDouble(props["ParkPosition2"].ToString());
            // The device property IsCompleteWipe feeds IsFullWipe.
            IsFullWipe = Convert.ToBoolean(props["IsCompleteWipe"].ToString());
            IsSinglePass = Convert.ToBoolean(props["IsSinglePass"].ToString());
            this.ConfigurationValue = string.Empty;
        }

        /// <summary>
        /// Clears the backing field directly rather than through the setter, so no change
        /// notification is raised; the polling loop still sees false and exits.
        /// </summary>
        public override void Takedown()
        {
            _isTesting = false;
            if(isPropSubscribed)
            {
                ((IDeviceProperty<double>)GalraLio.Session.ConnectedDevice.Device["CurrentWiperPosition"])?.Unsubscribe(CurrentWiperPositionChanged);
                ((IDeviceProperty<bool>)GalraLio.Session.ConnectedDevice.Device["IsTestInProgress"])?.Unsubscribe(IsTestInProgressChanged);
                isPropSubscribed = false;
            }
            base.Takedown();
        }

        public override void SaveProperty()
        {
            if (Validate())
            {
                var props = GalraLio.Session.ConnectedDevice.Device;
                if(IsFullWipe)
                {
                    // In full-wipe mode the second park position is forced to match the first,
                    // through the backing field, so no change notification is raised for
                    // ParkPosition2.
                    _parkPos2 = ParkPosition1;
                }
                ((IDeviceProperty<double>)props["ParkPosition1"]).Value = ParkPosition1;
                ((IDeviceProperty<double>)props["ParkPosition2"]).Value = ParkPosition2;
                ((IDeviceProperty<bool>)props["IsCompleteWipe"]).Value = IsFullWipe;
                ((IDeviceProperty<bool>)props["IsSinglePass"]).Value = IsSinglePass;
            }

            // The update message is published even when validation fails and nothing was written
            // to the device.
            GalraLio.AppMessenger.Publish(new DeviceConfigurationValuesUpdatedMessage("WiperSettings", null));

        }

        /// <summary>
        /// Left empty, so configuration-update messages do not refresh this cell's values.
        /// </summary>
        public override void UpdateValues(DeviceConfigurationValuesUpdatedMessage message = null)
        {
            
        }

        public override bool Validate()
        {
            // Error state is reset first, so a value that was fixed clears its old message.
            IsError = false;
            Error = string.Empty;
            if (IsParkedInInvalidSpot(ParkPosition1))
            {
                Error = AppResources.ParkPosition1ErrorMessage;
                IsError = true;
            }
            else if(!IsFullWipe && IsParkedInInvalidSpot(ParkPosition2))
            {
                Error = AppResources.ParkPosition2ErrorMessage;
                IsError = true;
            }
            NotifyUIForUpdate();
            return !IsError;
        }

        private bool IsParkedInInvalidSpot(double position)
        {
            // Bounds are exclusive for the invalid case, so 15 and 345 themselves are accepted,
            // while 14.9 is rejected.
            return (position < 15 || position > 345);
        }

        private void CurrentWiperPositionChanged(DevicePropertyChangedMessage<double> message)
        {
            // Boundary smoothing applies only while a test runs; otherwise the dial takes the new
            // value directly.
            if (_isTesting && IsBoundaryCrossing(CurrentPosition, message.Property.Value))
            {
                // A drop while crossing means the wiper passed 360 going up. For example, moving
                // from 350 to 10 animates to 360, snaps to 0 with animation off, then animates to
                // 10, instead of sweeping backwards across the dial.
                if (message.Property.Value < CurrentPosition)
                {
                    // The sequence runs on a thread-pool task, so these property changes are
                    // raised off the calling thread and the handler returns before they finish.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        CurrentPosition = 360;
                        IsCurrentPosAnimationEnabled = false;
                        await Task.Delay(100);
                        CurrentPosition = 0;
                        IsCurrentPosAnimationEnabled = true;
                        await Task.Delay(50);
                        CurrentPosition = message.Property.Value;
                    });
                }
                else
                {
                    // The mirror case, for example 10 to 350: animate down to 0, snap to 360 with
                    // animation off, then animate down to 350.
                    System.Threading.Tasks.Task.Run(async () =>
                    {
                        CurrentPosition = 0;
                        IsCurrentPosAnimationEnabled = false;
                        await Task.Delay(100);
                        CurrentPosition = 360;
                        IsCurrentPosAnimationEnabled = true;
                        await Task.Delay(50);
                        CurrentPosition = message.Property.Value;
                    });
                }
            }
            else
            {
                CurrentPosition = message.Property.Value;
            }
        }

        private bool IsBoundaryCrossing(double from, double to)
        {
            // A difference over half a turn is treated as wrapping past 0/360 rather than a real
            // long move.
            return Math.Abs(to - from) > 180;
        }

        private void IsTestInProgressChanged (DevicePropertyChangedMessage<bool> message)
        {
            // Routes the device's value through the setter, so a device report of true starts
            // polling and false stops it.
            IsTestInProgress = message.Property.Value;
        }

        private async Task StartOrStopTesting(bool isTesting)
        {
            var device = (LorraVex.Devices.Device)GalraLio.Session.ConnectedDevice.Device;
            if (isTesting)
            {
                try
                {
                // Keep-alive is paused while status is polled here, so the two do not run device
                // commands together.
                await device.KeepAliveOperation.StopTask();
                // Runs until _isTesting is cleared, either by the setter or by Takedown.
                while (_isTesting)
                {
                    try
                    {
                    CommandGETWIPERSTATUS wiperStatus = new CommandGETWIPERSTATUS(LorraVex.NorsaFen.Current.Logger);

                    // A failed status command is only logged; the properties keep their previous
                    // values until the next poll.
                    if ((await device.ExecuteCommand(wiperStatus)).CommandStatus != (STATUS_CODES.STATUS_OK))
                    {
                        LorraVex.NorsaFen.Current.Logger?.Debug("RunKeepAlive: Command " + wiperStatus.CommandName + " failed");
                    }
                    else
                    {
                        // Writing IsTestInProgress back lets the device's own end-of-test report
                        // reach IsTestInProgressChanged and end this loop.
                        device.Properties.SetValue<double>("CurrentWiperPosition", (double)wiperStatus.CurrentWiperPosition, true);
                        device.Properties.SetValue<bool>("IsObstructed", wiperStatus.IsObstructed);
                        device.Properties.SetValue<bool>("IsTestInProgress", wiperStatus.IsTestInProgress);
                        LorraVex.NorsaFen.Current.Logger.Debug($"Wiper Status => Current Position {wiperStatus.CurrentWiperPosition}, Is Obstrcted {wiperStatus.IsObstructed}, Is Test InProgress {wiperStatus.IsTestInProgress}");
                    }
                    }
                    catch (Exception ex)
                    {
                        // Catching inside the loop keeps one failed poll from ending the polling.
                        LorraVex.NorsaFen.Current.Logger?.Debug("Wiper status polling failed: " + ex.Message);
                    }
                    await Task.Delay(1000);
                }
                }
                catch (Exception ex)
                {
                    // This outer catch covers failures of StopTask and anything else that escapes
                    // the loop.
                    LorraVex.NorsaFen.Current.Logger?.Debug("Wiper status polling failed: " + ex.Message);
                }
                finally
                {
                    // Keep-alive restarts however polling ends, whether the loop exits normally or
                    // an exception is caught.
                    await device.KeepAliveOperation.StartTask();
                }
            }
            else
            {
                // The false branch only resumes keep-alive; the setter passes true only.
                await device.KeepAliveOperation.StartTask();
            }

        }
      
    }
}
