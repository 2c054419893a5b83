using LightInject;
using NordeTor.BL.Interfaces;
using NordeTor.UI.Models;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Open a data file: a file in the app's data folder is listed in the HOBO File Viewer and
    /// opens with its series.
    /// </summary>
    public class OpenDataFileTests
    {
        [Fact]
        public async Task StoredFileIsListedAndOpensWithItsSeries()
        {
            await AppStart.MainPageAsync();
            var (serial, file, _) = await AppStart.ReadoutAsync();
            string name = serial + "_open.hobo";
            Bootstrapper.Container.GetInstance<IFileService>().CreateFile(file, name, "");

            var picker = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();
            await picker.GetHOBOFiles();
            FilesModel listed = null;
            await AppStart.WaitUntil(() => (listed = picker.Files.OfType<FilesModel>().FirstOrDefault(f => f.Option == name)) != null, 10);

            await picker.FilePickerItemTappedHandler(listed);
            try
            {
                var viewer = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();
                await AppStart.WaitUntil(() => viewer.HOBODataViewModel?.ParsedFile?.Channels?.Count > 0, 30);
                Assert.Equal(serial, viewer.HOBODataViewModel.ParsedFile.Device.Properties.SerialNumber.Value);
            }
            finally
            {
                // Back from the viewer, which covers the tabs.
                await MauiHost.HostPlatform.Dispatcher.DispatchAsync(() => Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack());
            }
        }
    }
}
