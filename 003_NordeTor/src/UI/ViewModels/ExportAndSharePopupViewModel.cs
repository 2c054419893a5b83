/*
 * Drives the export-and-share popup. It offers every ReportType except PDF as a format option,
 * preselects the default export format from Preferences, and exports the files handed over by a
 * DataFilePickedMessage. The HOBO format shares the files directly and then publishes
 * ExportResetMessage. Any other format passes the file list to BulkExportDataFilesViewModel, whose
 * popup opens only if it accepts the queue. Cancel publishes the same reset message and closes the
 * dialog, and each export is recorded as an analytics event tagged with the chosen format.
 */
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Interfaces;
using NordeTor.BL.Messages;
using NordeTor.BL.Models;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services;
using NordeTor.UI.Services.FileService;
using NordeTor.UI.Services.PermissionService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.BulkExport;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex.Enums;
using LorraVex.HOBO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using NordeTor.UI.Services.NavigationService;

namespace NordeTor.UI.ViewModels;

public class ExportAndSharePopupViewModel : BaseFileExportViewModel
{
    /// <summary>
    /// List of files to be exported and shared
    /// </summary>
    private List<FileData> FilesListToExport;

    /// <summary>
    /// Command that handles the tap event of the Export and Share button on Popup.
    /// </summary>
    public ICommand ExportCommand { get; set; }

    public ICommand CancelCommand { get; set; }

    public ExportAndSharePopupViewModel(IShareFileService shareFileService, IPermissionService permissionService, IPlatformService platformService, IFileService fileService, IAppVersion appVersion)
        : base(shareFileService, permissionService, platformService, fileService, appVersion)
    {
        // The collection must exist before the loop below adds options to it.
        FileFormats = [];
        ExportCommand = new AsyncCommand(ExportTapped, null, null, false);
        CancelCommand = new Command(CancelTapped);
        GalraLio.AppMessenger.Subscribe<DataFilePickedMessage>(DataFile_Handler);
        HOBODataViewModel = new Chart(-1);

        // Each enum value becomes one option whose label comes from a resource keyed by the
        // value's name, so CSV looks up LabelCSV; only the CSV option shows a check mark.
        foreach (ReportType fileFormat in Enum.GetValues(typeof(ReportType)))
        {
            if (fileFormat == ReportType.PDF)
                continue;
            var reportFormat = new OptionItem
            {
                Option = ResourceLoader.GetResource($"Label{fileFormat}"),
                OptionKey = fileFormat.ToString(),
                Value = fileFormat,
                IsCheckVisible = fileFormat == ReportType.CSV
            };
            // If no non-PDF value equals the default format, SelectedFormat stays unset after
            // construction.
            if (fileFormat == Preferences.DefaultExportFormat)
            {
                SelectedFormat = reportFormat;
            }
            FileFormats.Add(reportFormat);
        }
    }

    /// <summary>
    /// Cancel button event handler
    /// This method is called when the cancel button is tapped.
    /// </summary>
    public void CancelTapped(object obj)
    {
        GalraLio.AppMessenger.Publish(new ExportResetMessage());
        NavigationService.HideDialog();
    }

    /// <summary>
    /// This is the only place FilesListToExport is set, and ExportTapped reads it, so a
    /// DataFilePickedMessage must arrive before the export button is used. A later message replaces
    /// the earlier list.
    /// </summary>
    internal void DataFile_Handler(DataFilePickedMessage obj)
    {
        FilesListToExport = obj.ExportFiles;
    }

    /// <summary>
    /// This method is called when the export button is tapped.
    /// </summary>
    public async Task ExportTapped()
    {
        await HideDialog();
        // Assumes SelectedFormat is set; its Value holds the ReportType that was stored when the
        // options were built.
        ReportType selectedReportType = (ReportType)SelectedFormat.Value;
        if (selectedReportType == ReportType.HOBO)
        {
            // Shares the files by path, one path per FileData in the received list.
            await _shareFileService.ShareFilesAsync([.. FilesListToExport.Select(c => c.FilePath)]);
            GalraLio.AppMessenger.Publish(new ExportResetMessage());
        }
        else
        {
            BulkExportDataFilesViewModel viewModel = Bootstrapper.Container.GetInstance<BulkExportDataFilesViewModel>();
            viewModel.SetReportTypeForExport(selectedReportType);
            // The bulk export popup opens only when BuildExportQueue returns true; otherwise a
            // non-HOBO export shows nothing further.
            if (viewModel.BuildExportQueue(this.FilesListToExport))
                await NavigationService.NavigateToAsync<BulkExportDataFilesViewModel>(DisplayType.Popup);
        }
        // Recorded on both paths, whether or not anything was actually shared or queued.
        Dictionary<string, object> additionalProperties = new() { { "exportType", selectedReportType.ToString() } };
        RecordMixpanelEvent("HC_Data_File_Export", "Data Files", additionalProperties);
    }

    /// <summary>
    /// Method to handle OnAppearing event
    /// </summary>
    public override void OnAppearing()
    {
        base.OnAppearing();
        // Runs on every appearance, so the selection is reset to the current default format; if no
        // option matches, FirstOrDefault leaves SelectedFormat null.
        if (FileFormats is not null && FileFormats.Any())
            SelectedFormat = FileFormats.FirstOrDefault(c => ((ReportType)c.Value) == Preferences.DefaultExportFormat);
        LorraVex.NorsaFen.Current.Subscribe<ExportStatusMessage>(ExportStatus_Handler);
    }

    private ObservableCollection<IOptionItem> _fileFormats;
    public ObservableCollection<IOptionItem> FileFormats
    {
        get => _fileFormats;
        set => SetProperty(ref _fileFormats, value);
    }

    private IOptionItem _selectedFormat;
    public IOptionItem SelectedFormat
    {
        get => _selectedFormat;
        set => SetProperty(ref _selectedFormat, value);
    }
}
