using LightInject;
using LorraVex;
using LorraVex.Sensors;
using Microsoft.Maui.Controls;
using Mopups.Services;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Popups;
using NordeTor.UI.Popups.DataAssistants;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.DataAssistants;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The water level assistant's barometric data from a picked file, on a file read out of the
    /// mock MX801: the file of a mock MX802 that logged the air beside it gives the water's depth,
    /// a HOBO file of the app's with no barometric series is refused, and a CSV made from the
    /// viewer's export is picked from disk, parsed and used.
    /// </summary>
    public class AssistantFilePickTests
    {
        private const short MX802 = LorraVex.Common.Definitions.MX802;

        [Fact]
        public async Task BarometricFileGivesTheDepthOfTheWater()
        {
            // The MX802, launched from its details, logs the air's pressure while the MX801 is
            // launched and read out under about a metre of water; then the MX802 is read out from
            // its details into the app's files.
            string serial = await MX801AssistantTests.ReadoutAsync(MX802, readout: false);
            string water = await MX801AssistantTests.MX801ReadoutAsync();
            string air = Path.GetFileName(await MX801AssistantTests.ReadoutAsync(MX802, launch: false, serial: serial));
            var viewer = await AssistantJobTests.OpenAsync(water);
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                var (popup, assistant) = await WaterLevelAssistantAsync(viewer, navigation);
                var pick = await PickFilePopupAsync(popup);
                var listed = ((PickDataFileForDataAssistantViewModel)pick.BindingContext).Files.OfType<FilesModel>().First(f => f.Option == air);
                await DevicesPageTests.Tap(((PickDataFileForDataAssistantViewModel)pick.BindingContext).DataFileSelectedCommand, listed);

                // The air's pressure is taken (kPa), and the water's depth made from it, with no
                // reference level.
                await AppStart.WaitUntil(() => assistant.PickedBaroData != null, 30, "Barometric series taken");
                Assert.All(assistant.PickedBaroData, r => Assert.InRange(r.Value, 100.8, 102));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    popup.GetVisualTreeDescendants().OfType<CheckBox>().First(c => c.AutomationId != "constantBaroCheck").IsChecked = false;
                    ((IButtonController)DevicesPageTests.FindButton(popup, "saveButton")).SendClicked();
                });
                var applied = await AssistantJobTests.DialogAsync(d => d.FindByName<Button>("buttonOk")?.IsVisible == true);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)applied.FindByName<Button>("buttonOk")).SendClicked());
                var depth = viewer.HOBODataViewModel.ParsedFile.Channels.Single(c => c.SensorType == SensorType.WaterDepth && c.IsExternal);
                Assert.NotEmpty(depth.Readings);
                Assert.All(depth.Readings, r => Assert.InRange(r.Value, 0.9, 1.1));
            }
            finally
            {
                await CloseAsync(navigation);
            }
        }

        [Fact]
        public async Task FileWithNoBarometricSeriesIsRefused()
        {
            // A copy of the file (the same times, a temperature series and no barometric one)
            // among the app's files.
            string stored = await MX801AssistantTests.MX801ReadoutAsync();
            string copy = Path.Combine(Path.GetDirectoryName(stored), "_copy " + Path.GetFileName(stored));
            File.Copy(stored, copy);
            var viewer = await AssistantJobTests.OpenAsync(stored);
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                var (popup, assistant) = await WaterLevelAssistantAsync(viewer, navigation);
                var pick = await PickFilePopupAsync(popup);
                var listed = ((PickDataFileForDataAssistantViewModel)pick.BindingContext).Files.OfType<FilesModel>().First(f => f.Option == Path.GetFileName(copy));
                await DevicesPageTests.Tap(((PickDataFileForDataAssistantViewModel)pick.BindingContext).DataFileSelectedCommand, listed);

                await DevicesPageTests.DialogAsync(AppResources.DataFileErrorMessage, 30);
                Assert.Null(assistant.PickedBaroData);
            }
            finally
            {
                await CloseAsync(navigation);
            }
        }

        [Fact]
        public async Task CsvFromTheViewersExportIsPickedParsedAndUsed()
        {
            var viewer = await AssistantJobTests.OpenAsync(await MX801AssistantTests.MX801ReadoutAsync());
            var navigation = Bootstrapper.Container.GetInstance<INavigationService>();
            try
            {
                // The file exported to CSV from the viewer.
                await AssistantJobTests.ExportCsvHeaderAsync(viewer);
                string csv = Directory.GetFiles(Path.Combine(Bootstrapper.Container.GetInstance<IFileService>().GetRootFolderPath(), "CSVs")).OrderBy(File.GetLastWriteTimeUtc).Last();

                var (popup, assistant) = await WaterLevelAssistantAsync(viewer, navigation);
                var pick = await PickFilePopupAsync(popup);
                // "Select CSV file", the CSV chosen in the file dialog.
                await DevicesPageTests.Tap(((PickDataFileForDataAssistantViewModel)pick.BindingContext).SelectExternalFileCommand);
                var dialog = await FirmwarePickTests.AnswerFilePickAsync(csv);
                Assert.Contains(".csv", dialog.FileTypes);

                // Its time zone (the viewer's), pressure column and unit.
                var parse = await DevicesPageTests.PopupAsync<ParseCSVFileForDataAssistantPopup>();
                var parsing = (ParseCSVFileForDataAssistantViewModel)parse.BindingContext;
                var zones = NorsaFen.Current.GetInstance<LorraVex.Utilities.ITimeZoneService>();
                var viewerZone = zones.GetTimeZoneInfoById(viewer.SelectedTimeZone);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    parsing.SelectedTimezone = parsing.Timezones.First(z => zones.GetTimeZoneInfoById((string)z.Value).HasSameRules(viewerZone));
                    parsing.SelectedDataColumn = parsing.DataColumnsInFile.First(c => c.Option.EndsWith("(kPa)"));
                    parsing.SelectedUnit = parsing.AvailableUnits.First(u => u.Option == LorraVex.Utilities.Units.Pressure.SIUnit);
                });
                await DevicesPageTests.Tap(parsing.DoneClickedCommand);

                // The assistant takes the series and applies it.
                await AppStart.WaitUntil(() => assistant.PickedBaroData != null, 30, "CSV series taken");
                Assert.Equal(Path.GetFileName(csv), assistant.PickedDataFileName);
                var file = viewer.HOBODataViewModel.ParsedFile;
                var pressure = file.Channels.Single(c => c.SensorType == SensorType.AbsolutePressure);
                Assert.Equal(pressure.Readings.Count, assistant.PickedBaroData.Count);
                Assert.All(assistant.PickedBaroData.Zip(pressure.Readings), r => Assert.Equal(r.Second.Value, r.First.Value, 1));
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                {
                    AssistantJobTests.Find<Entry>(popup, "referenceWaterLevelValue").Text = "0.5";
                    ((IButtonController)DevicesPageTests.FindButton(popup, "saveButton")).SendClicked();
                });
                var applied = await AssistantJobTests.DialogAsync(d => d.FindByName<Button>("buttonOk")?.IsVisible == true);
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => ((IButtonController)applied.FindByName<Button>("buttonOk")).SendClicked());
                Assert.Equal(pressure.Readings.Count, file.Channels.Single(c => c.SensorType == SensorType.WaterDepth && c.IsExternal).Readings.Count);
            }
            finally
            {
                await CloseAsync(navigation);
            }
        }

        /// <summary>
        /// The viewer's water level assistant, with fresh water and the barometric pressure from a
        /// file (its constant value unchecked).
        /// </summary>
        private static async Task<(WaterLevelAssistantPopup, WaterLevelAssistantViewModel)> WaterLevelAssistantAsync(HOBOFileViewerViewModel viewer, INavigationService navigation)
        {
            Assert.True(viewer.IsDataAssistantAvailable);
            await DevicesPageTests.Tap(viewer.OpenDataAssistantCommand);
            WaterLevelAssistantPopup popup = null;
            await AppStart.WaitUntil(() => (popup = navigation.GetMainPage().Navigation.ModalStack.LastOrDefault() as WaterLevelAssistantPopup) != null, 20, "Water level assistant shown");
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                var density = AssistantJobTests.Find<Picker>(popup, "waterDensity");
                density.SelectedIndex = density.ItemsSource.Cast<NordeTor.UI.Models.Options.IOptionItem>().ToList().FindIndex(o => o.Option == AppResources.LabelFreshWater);
                AssistantJobTests.Find<CheckBox>(popup, "constantBaroCheck").IsChecked = false;
            });
            return (popup, (WaterLevelAssistantViewModel)popup.BindingContext);
        }

        /// <summary>
        /// The assistant's barometric data file button, and the pick popup it opens.
        /// </summary>
        private static async Task<PickDataFileForDataAssistantPopup> PickFilePopupAsync(WaterLevelAssistantPopup popup)
        {
            await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() =>
                ((IButtonController)popup.GetVisualTreeDescendants().OfType<Button>().First(b => b.Command == ((WaterLevelAssistantViewModel)popup.BindingContext).PickFileCommand)).SendClicked());
            return await DevicesPageTests.PopupAsync<PickDataFileForDataAssistantPopup>();
        }

        private static Task CloseAsync(INavigationService navigation) => MauiHost.HostPlatform.Dispatcher.DispatchAsync(async () =>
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
