/*
 * Lets the user choose an export format and file name, then passes both to the HOBO file viewer's
 * view model and runs its export command. The format options are built first, with XLSX or CSV
 * preselected from the stored default export format. Tapping an option selects it alone. Editing
 * the name rejects certain characters and revalidates. Export proceeds only when the name is valid
 * and a format is selected.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex.Enums;
using System.Text.RegularExpressions;

namespace NordeTor.UI.Popups;

public partial class ExportTypePopup : ContentPage
{
    /// <summary>
    /// Options bound to exportList; the tap handler keeps at most one of them selected.
    /// </summary>
    readonly List<ReportTypeListData> list;

    public ExportTypePopup(HOBOFileViewerViewModel viewModel)
    {
        list = new List<ReportTypeListData>()
        {
            new ReportTypeListData()  { ExportType = ReportType.XLSX, Icon = "\uE015", Text = AppResources.ExportToXLSX, IsSelected = Utilities.Preferences.DefaultExportFormat == ReportType.XLSX },
            new ReportTypeListData()  { ExportType = ReportType.CSV, Icon = "\uE013", Text = AppResources.ExportToCSV, IsSelected = Utilities.Preferences.DefaultExportFormat == ReportType.CSV },
            new ReportTypeListData()  { ExportType = ReportType.HOBO, Icon = "\uE01B", Text = AppResources.ExportToHOBOfile },
            new ReportTypeListData()  { ExportType = ReportType.PNG, Icon = "\uE014", Text = AppResources.ExportToPNG },
        };

        InitializeComponent();
        BindingContext = viewModel;
        // Cleared so the view model holds a name and type only once ExportClicked sets them.
        viewModel.ExportFileName = null;
        viewModel.ExportType = null;

        exportName.Text = viewModel.GetFullExportFileName(viewModel.GetLoggerName());
        BindableLayout.SetItemsSource(exportList, list);
    }

    private async void OKClicked(object sender, EventArgs e)
    {
        ((HOBOFileViewerViewModel)BindingContext).CloseExportPopup();
    }

    void ExportClicked(object sender, EventArgs e)
    {
        // Validate ensures some item is selected, so First below finds one.
        if(Validate())
        {
            ((HOBOFileViewerViewModel)BindingContext).ExportFileName = exportName.Text.Trim();
            ((HOBOFileViewerViewModel)BindingContext).ExportType = list.First(z => z.IsSelected).ExportType;
            ((HOBOFileViewerViewModel)BindingContext).CloseExportPopup();
            ((HOBOFileViewerViewModel)BindingContext).ExportCommand.Execute(null);
        }
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        foreach(var item in list)
        {
            // The tapped item becomes selected and every other item is cleared, so only one stays
            // selected.
            item.IsSelected = ((ReportTypeListData)e.Parameter).ExportType == item.ExportType;
        }
    }

    void exportName_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Any new text containing one of these characters is reverted to the old text. For
        // example, typing "log:1" restores "log".
        if(Regex.IsMatch(e.NewTextValue, @"[*|:""<>?/\\]"))
        {
            exportName.Text = e.OldTextValue;
        }

        Validate();
    }

    bool Validate()
    {
        nameErrorLbl.IsVisible = false;
        string name = exportName.Text;

        // Whitespace-only names fail, and so does "abcd", which has a length of 4, below the
        // minimum of 5.
        if(string.IsNullOrWhiteSpace(name) || name.Length < 5)
        {
            nameErrorLbl.Text = string.Format(AppResources.ExportNameErrorMessage, 5);
            nameErrorLbl.IsVisible = true;
            return false;
        }

        // A missing selection blocks export but shows no error text.
        if(!list.Any(z => z.IsSelected))
        {
            return false;
        }

        return true;
    }

    protected override bool OnBackButtonPressed()
    {
        // Returning true consumes the back button, so the page closes only through OK or Export.
        return true;
    }
}
