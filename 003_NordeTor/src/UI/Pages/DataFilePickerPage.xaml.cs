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
    OnListViewItemTapped(object sender, Syncfusion.Maui.ListView.ItemTappedEventArgs e)
    {
        DataFilePickerViewModel viewModel = ( DataFilePickerViewModel )BindingContext;
        if ( viewModel is null || e.DataItem is not FilesModel item )
        {
            return;
        }

        viewModel.FileTappedCommand.Execute( item );
    }
}
