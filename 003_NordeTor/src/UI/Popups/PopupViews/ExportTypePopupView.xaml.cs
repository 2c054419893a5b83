/*
 * Popup content view that sets up a localized export label and navigates back when OK is clicked,
 * resolving its services from the shared container.
 */
using LightInject;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels.HoboFileViewer;

namespace NordeTor.UI.Popups.PopupViews
{
    public partial class ExportTypePopupView : ContentView
    {
        public string ExportToExcel { get; private set; }

        /// <summary>
        /// Looked up from the container on every access rather than stored in a field.
        /// </summary>
        HOBOFileViewerViewModel HOBOFileViewerViewModel => Bootstrapper.Container.GetInstance<HOBOFileViewerViewModel>();


        public ExportTypePopupView()
        {

            InitializeComponent();
            // Set after InitializeComponent, with a fixed character and a space placed before the
            // localized text.
            ExportToExcel = "\uE015 " + NordeTor.UI.Resources.AppResources.ExportToXLSX;
        }

        private void OKClicked(object sender, EventArgs e)
        {
            Bootstrapper.Container.GetInstance<INavigationService>().NavigateBack();
        }
    }
}
