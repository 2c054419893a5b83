/*
 * Shell subclass whose constructor only loads its XAML-defined navigation layout.
 */
using HOBOconnect.Pages;
using System.Diagnostics.CodeAnalysis;

namespace HOBOconnect
{
	public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
