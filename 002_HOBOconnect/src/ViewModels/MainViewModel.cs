/*
 * Main page view model that sets up the local database on initialization and, when the flyout
 * selection changes, starts or stops device discovery in the devices and dashboard view models.
 * Those view models are taken from the container, so each call works on whatever instances it
 * returns.
 */
using LightInject;
using Microsoft.Maui.Devices;
using NordeTor.UI.Services.SqliteService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Dashboard;
using NordeTor.UI.ViewModels.Devices;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;

namespace HOBOconnect.ViewModels;

public class MainViewModel : BaseViewModel, ITabViewModel
{
    private readonly IAppSqliteService _appSqliteService;

    public MainViewModel(IAppSqliteService appSqliteService)
    {
        this._appSqliteService = appSqliteService;
    }

    public override async Task InitializeAsync()
    {
        // These two tables are dropped before CreateTables runs, so on each initialization they
        // are rebuilt empty and then seeded, before migration runs.
        await _appSqliteService.DropTable(nameof(NordeTor.UI.Models.Database.DataPlanDetailModel));
        await _appSqliteService.DropTable(nameof(NordeTor.UI.Models.Database.ConductivityCalibrationPointInfoModel));
        await _appSqliteService.CreateTables();
        await _appSqliteService.SeedData();
        await _appSqliteService.PerformDBMigration();

        await base.InitializeAsync();
    }

    public void OnPagechanged(int selectedPageIndex)
    {
        var fileExportViewModel = Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();

        // The open dialog stays up while the file viewer chart is refreshing; otherwise it is
        // hidden without awaiting.
        if (!fileExportViewModel.IsChartRefresing)
        {
            NavigationService.HideDialog().SafeFireAndForget();
        }

        var devicesViewModel = Bootstrapper.Container.GetInstance<DevicesViewModel>();
        var dashboardViewModel = Bootstrapper.Container.GetInstance<DashboardViewModel>();
        var dataFilePickerViewModel = Bootstrapper.Container.GetInstance<DataFilePickerViewModel>();

        switch (selectedPageIndex)
        {
            case (int)ViewType.DevicesView:
                dashboardViewModel.StopDiscovery();
                devicesViewModel.StartDiscovery();
                return;

            // Starts loading files in the background, then falls through the break to the shared
            // stop calls below.
            case (int)ViewType.DataFilesView:
                dataFilePickerViewModel.GetHOBOFiles().SafeFireAndForget();
                devicesViewModel.StopDiscovery();
                dashboardViewModel.StopDiscovery();
                break;

            case (int)ViewType.DashboardView:
                {
                    // When discovery is already running, this case changes nothing and returns;
                    // any index matching no case stops both discoveries.
                    if (!NorsaFen.Current.IsDiscovering)
                    {
                        devicesViewModel.StopDiscovery();
                        dashboardViewModel.StartDiscovery().SafeFireAndForget();
                    }

                    return;
                }
        }

        devicesViewModel.StopDiscovery();
        dashboardViewModel.StopDiscovery();
    }
}
