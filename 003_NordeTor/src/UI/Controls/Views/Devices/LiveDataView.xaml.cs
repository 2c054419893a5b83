/*
 * Builds the view from its compiled XAML, then applies the app's shared background colour and pads
 * the graph web view.
 */
using NordeTor.UI.Controls.Chart;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Controls.Views.Devices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LiveDataView : ContentView
    {
        public LiveDataView()
        {   
            // Must run first, because GraphWebView is only assigned here.
            InitializeComponent();
            BackgroundColor = (Color)Application.Current!.Resources["BackgroundNew"];
            // 8 units left and right, 10 top and bottom.
            GraphWebView.Padding = new Thickness(8, 10);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
        }
    }
}
