/*
 * Code-behind whose constructor loads the view's XAML-defined layout.
 */
namespace NordeTor.UI.Views.Dashboard
{
    public partial class DashboardDeviceInfoView : ContentView
    {
        public DashboardDeviceInfoView()
        {
            InitializeComponent();
        }
    }
}
