using LightInject;
using LorraVex.Enums;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Pages.DeviceDetails;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Syncfusion.Maui.Buttons;
using Xunit;
using Device = LorraVex.Devices.Device;

namespace Program.Tests
{
    /// <summary>
    /// The conductivity assistant of the HOBO File Viewer on a file read out of the mock U24-001:
    /// the viewer offers it, a temperature coefficient out of its range is refused, and the
    /// specific conductance it makes is added to the file, plotted and exported.
    /// </summary>
    public class ConductivityAssistantTests
    {
        private const short U24 = LorraVex.Common.Definitions.U24_001;

        [Fact]
        public async Task ConductivityAssistantOnAU24FileAddsTheSpecificConductance()
        {
            var viewer = await AssistantJobTests.OpenAsync(await AssistantJobTests.UsbReadoutAsync(U24));
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                Assert.True(viewer.IsConductivityAssistantAvailable);
                await DevicesPageTests.Tap(viewer.OpenConductivityDataAssistantCommand);
                ConductivityAssistantPopup popup = null;
                await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as ConductivityAssistantPopup) != null, 20, "Conductivity assistant shown");
                var assistant = (ConductivityAssistantViewModel)popup.BindingContext;
                await AppStart.WaitUntil(() => assistant.CalibrationReadings?.Count > 0, 30, "Conductivity series read");

                // Linear compensation at a coefficient typed in: 5 %/°C is out of its 0-3 range and
                // refused (Save does nothing), 1.9 is taken.
                var save = popup.GetVisualTreeDescendants().OfType<Button>().First(b => b.Command == assistant.SaveCommand);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    popup.FindByName<SfRadioButton>("tempCompensation3").IsChecked = true;
                    AssistantJobTests.Find<Entry>(popup, "tempCoefficient").Text = "5";
                    ((IButtonController)save).SendClicked();
                });
                Assert.True(assistant.IsTempCoefficientErrorVisible);
                await Task.Delay(500);
                Assert.DoesNotContain(viewer.HOBODataViewModel.ParsedFile.Channels, c => c.SensorType == SensorType.SpecificConductivity);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    AssistantJobTests.Find<Entry>(popup, "tempCoefficient").Text = "1.9";
                    ((IButtonController)save).SendClicked();
                });
                Assert.False(assistant.IsTempCoefficientErrorVisible);

                // The specific conductance is added to the file and plotted: each reading the low
                // range's (near the mock's 500 µS/cm) at 25 °C, from the temperature read with it
                // (the mock's swings 18-22 °C over the day) at 1.9 %/°C. The applied message is
                // answered Don't export, as the viewer's Export exports below.
                await MX801AssistantTests.AnswerAppliedAsync();
                var file = viewer.HOBODataViewModel.ParsedFile;
                var measured = file.Channels.Single(c => c.SensorType == SensorType.LowRangeConductivity).Readings;
                var specific = file.Channels.Single(c => c.SensorType == SensorType.SpecificConductivity).Readings;
                var temperature = file.Channels.Single(c => c.SensorType == SensorType.Temperature).Readings;
                Assert.Equal(measured.Count, specific.Count);
                Assert.All(measured.Zip(specific, temperature), r =>
                {
                    Assert.InRange(r.First.Value, 450, 550);
                    var at25 = r.First.Value / (1 - 0.019 * (25 - r.Third.Value));
                    Assert.InRange(r.Second.Value, at25 * 0.995, at25 * 1.005);
                });
                Assert.Contains(viewer.HOBODataViewModel.ChartDataSource, c => c.ChannelType == SensorType.SpecificConductivity && c.ChartDataPoint.Count == specific.Count);

                // Exported with the file's other series.
                var header = await AssistantJobTests.ExportCsvHeaderAsync(viewer);
                Assert.Contains("Specific", header);
            }
            finally
            {
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
                {
                    await MopupService.Instance.PopAllAsync();
                    while (navigation.GetMainPage().Navigation.ModalStack.Count > 0)
                    {
                        await navigation.GetMainPage().Navigation.PopModalAsync();
                    }
                    await navigation.PopToRoot();
                });
            }
        }
    }
}
