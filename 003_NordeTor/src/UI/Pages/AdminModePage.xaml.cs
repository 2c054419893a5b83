/*
 * Hides the title and navigation bar, then places the XAML-loaded content in a styled stack under
 * a title label from the page resources.
 */
namespace NordeTor.UI.Pages;

public partial class AdminModePage : ContentPage
{
	public AdminModePage()
	{
		InitializeComponent();
		Title = string.Empty;
        NavigationPage.SetHasNavigationBar(this, false);

        StackLayout containerLayout = new StackLayout();
        containerLayout.Style = (Microsoft.Maui.Controls.Style)LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("EndToEndStackLayoutStyle");
        containerLayout.Children.Add((Label)Resources["UWPTitle"]);
        // The XAML content is moved into the stack before the next line replaces Content; swapping
        // the order would lose it.
        containerLayout.Children.Add(Content);
        Content = containerLayout;
    }
}
