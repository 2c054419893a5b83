using System.CodeDom.Compiler;

using NordeTor.UI.Models;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.HoboFileViewer;

using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Pages;

[DisableCache]
[XamlCompilation( XamlCompilationOptions.Compile )]
public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
    [GeneratedCode( "Microsoft.Maui.Controls.SourceGen", "1.0.0.0" )]
    private global::Microsoft.Maui.Controls.ContentPage Self;
    [GeneratedCode( "Microsoft.Maui.Controls.SourceGen", "1.0.0.0" )]
    private global::Microsoft.Maui.Controls.Label desktopTitle;
    [GeneratedCode( "Microsoft.Maui.Controls.SourceGen", "1.0.0.0" )]
    private global::Microsoft.Maui.Controls.Grid mainLayout;
    [GeneratedCode( "Microsoft.Maui.Controls.SourceGen", "1.0.0.0" )]
    private global::Syncfusion.Maui.ListView.SfListView filesList;

	public
    DataFilePickerPage()
    {
        InitializeComponent();

        int spanCount = 1;
        if ( DeviceInfo.Current.Platform == DevicePlatform.WinUI || DeviceInfo.Current.Platform == DevicePlatform.MacCatalyst )
        {
            ToolbarItems.Clear();
            desktopTitle.IsVisible = true;
            NavigationPage.SetHasNavigationBar( this, false );
            spanCount = 2;
        }

        filesList.ItemsLayout = new GridLayout()
        {
            SpanCount = spanCount
        };
    }


    protected override bool
    OnBackButtonPressed()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed || base.OnBackButtonPressed();
    }


    public bool
    ShouldNaivgateBack()
    {
        return BaseViewModel.DialogService.IsPopupDisplayed;
    }


    private void
    OnListViewItemTapped(object sender, ItemTappedEventArgs e)
    {
        DataFilePickerViewModel viewModel = ( DataFilePickerViewModel )BindingContext;
        if ( viewModel is null || e.DataItem is not FilesModel item )
        {
            return;
        }

        viewModel.FileTappedCommand.Execute( item );
    }
}
