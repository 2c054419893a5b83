using LorraVex.Devices.Calibration.pH;
using Mopups.Services;
using NordeTor.UI.Popups;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels.ConnectedServices;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Calibrations from the details page's menu, through their popups, held by the logger.
    /// </summary>
    public class CalibrationJobTests
    {
        [Fact]
        public async Task PHCalibrationRunsItsThreeBuffersAndTheLoggerHoldsIt()
        {
            await AppStart.MainPageAsync();
            // An MX2501 that the bulk jobs (serials ending in 7 or 8) leave alone.
            var device = await AppStart.MockDeviceAsync(d => d.Properties.ModelNumber.Value == LorraVex.Common.Definitions.MX2501 && !d.Properties.SerialNumber.Value.EndsWith("7") && !d.Properties.SerialNumber.Value.EndsWith("8"));
            var details = await ConfigurationPageTests.OpenDetailsAsync(device.Properties.SerialNumber.Value, "CalibrateLogger");
            try
            {
                await ConfigurationPageTests.Ui(() => details.ItemTappedCommand.Execute(details.Menus.First(m => m.CommandParam == "CalibrateLogger")));
                PHCalibrationPopup popup = null;
                await AppStart.WaitUntil(() => (popup = MopupService.Instance.PopupStack.OfType<PHCalibrationPopup>().FirstOrDefault()) != null, 20, "pH calibration shown");
                var calibration = (PHCalibrationPopupViewModel)popup.BindingContext;

                // Each buffer in the logger's order: the probe put into it, its reading started and
                // confirmed once it is valid.
                var probe = MockBle.MockLoggerStore.Current.Find(device.Properties.SerialNumber.Value);
                foreach (var (state, pH) in new[] { (CalibrationState.CAL_7, 7.0), (CalibrationState.CAL_4, 4.0), (CalibrationState.CAL_10, 10.0) })
                {
                    await AppStart.WaitUntil(() => calibration.CanStart && calibration.CurrentCalibrationState == state, 20, state + " ready");
                    // The buffer's own tile is shown.
                    Assert.Equal(state.ToString().Replace("CAL_", "pH"), calibration.CurrentStepValue.CalPointType.ToString());
                    probe.ProbeSolutionPH = pH;
                    // Started once the probe reads the buffer (a reading asked for before it was
                    // put in would count towards the run).
                    await Task.Delay(TimeSpan.FromSeconds(3));
                    await ConfigurationPageTests.Ui(() => calibration.StartCalCommand.Execute(null));
                    // Fifteen readings, one a second, before the logger's reading is judged.
                    await AppStart.WaitUntil(() => calibration.CanConfirm, 90, state + " reading valid");
                    await ConfigurationPageTests.Ui(() => calibration.ConfirmCalCommand.Execute(null));
                }

                // Saved to the logger.
                await AppStart.WaitUntil(() => calibration.CanGoNext, 20, "Calibration complete");
                await ConfigurationPageTests.Ui(() => calibration.NextCalCommand.Execute(null));
                await ConfigurationPageTests.AnswerOneOfAsync(AppResources.MessageCalibrationSuccess);
                Assert.True(details.ConnectedDevice.Properties.IsCalibrated.Value);
            }
            finally
            {
                await details.CloseConnection();
            }

            var back = await device.Connect("", CancellationToken.None);
            try
            {
                // The keep-alive reports whether the logger holds a calibration of its own.
                await AppStart.WaitUntil(() => back.Properties.IsCalibrated.Value, 20, "Keep-alive reports the calibration");
                Assert.NotEmpty(back.Properties.PHCalibrations.Value);
            }
            finally
            {
                await back.Disconnect();
            }
        }
    }
}
