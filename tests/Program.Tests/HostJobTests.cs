/*
 * Covers two file jobs the host carries out: exporting the viewer's plot as PNG, and listing
 * readouts saved in a shuttle folder. Both tests first store a mock logger's readout under a
 * serial-based name. The PNG test opens the file in the viewer, sets the export name, runs
 * ExportPNGCommand on the dispatcher and decodes the image written under Images. The shuttle test
 * saves the readout with PickSaveFile into a subfolder and expects the picker's reloaded list to
 * include it.
 */
using LightInject;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using SkiaSharp;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The host's side of the app's jobs: what the Windows platform does for them.
    /// </summary>
    public class HostJobTests
    {
        [Fact]
        public async Task PngExportFromTheViewerWritesThePlot()
        {
            await AppStart.MainPageAsync();
            var (serial, file, _) = await AppStart.ReadoutAsync();
            string name = serial + "_png.hobo";
            var fileService = Bootstrapper.Container.GetInstance<IFileService>();
            fileService.CreateFile(file, name, "");

            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            FilesModel listed = null;
            await AppStart.WaitUntil(() => (listed = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == name)) != null, 10);

            await picker.FilePickerItemTappedHandler(listed);
            try
            {
                var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                // The export waits until channels are parsed, so the plot has data to draw.
                await AppStart.WaitUntil(() => viewer.HOBODataViewModel?.ParsedFile?.Channels?.Count > 0, 30);

                // The name the export popup takes
                viewer.ExportFileName = serial + "_plot";
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => viewer.ExportPNGCommand.Execute(null));
                var png = Path.Combine(fileService.GetRootFolderPath(), "Images", serial + "_plot.png");
                SKBitmap bitmap = null;
                // Decoding is retried inside the wait, since the file can exist before it decodes.
                await AppStart.WaitUntil(() => File.Exists(png) && (bitmap = SKBitmap.Decode(png)) != null, 20, "PNG written");

                // The plot is painted: its axes stand out from the background.
                using (bitmap)
                {
                    // More than one distinct pixel value shows something was drawn over a uniform
                    // background.
                    Assert.True(bitmap.Pixels.Distinct().Count() > 1);
                }
            }
            finally
            {
                // Navigating back in finally closes the viewer even when an assertion fails.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }

        [Fact]
        public async Task ShuttleReadoutsAreListedWithTheDataFiles()
        {
            await AppStart.MainPageAsync();
            var (serial, file, _) = await AppStart.ReadoutAsync();
            string name = serial + "_shuttle.hobo";

            // Saved as the shuttle download saves each bank
            await Bootstrapper.Container.GetInstance<IFileService>().PickSaveFile(file, name, "ShuttleReadout\\ShuttleReadout12_13_26_04_00_00_PM_GMT+00_00");

            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            await AppStart.WaitUntil(() => picker.Files.OfType<FilesModel>().Any(f => f.Option == name), 10, "Shuttle readout listed");
        }
    }
}
