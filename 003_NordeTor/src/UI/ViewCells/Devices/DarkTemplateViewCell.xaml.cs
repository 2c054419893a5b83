/*
 * Code-behind for a view cell whose layout is declared in its XAML, compiled ahead and loaded by
 * InitializeComponent.
 */
using Microsoft.Maui.Controls.Xaml;
using NordeTor.UI.ViewModels.Devices;

namespace NordeTor.UI.ViewCells.Devices
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DarkTemplateViewCell : Microsoft.Maui.Controls.ViewCell
    {
        public DarkTemplateViewCell()
        {
            InitializeComponent();
        }
    }
}
