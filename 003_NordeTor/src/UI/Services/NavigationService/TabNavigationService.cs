/*
 * Builds the app's tabbed shell from the navigation page descriptions and selects a tab by index.
 * The entry whose page type derives directly from TabbedPage becomes the container. Every other
 * entry becomes a tab wrapped in its own NavigationPage. The whole shell is wrapped in a
 * NavigationPage as MainPage, which JumpToSection relies on.
 */
using NordeTor.UI.Behaviors;
using NordeTor.UI.Controls.Components;
namespace NordeTor.UI.Services.NavigationService;

public class TabNavigationService : NavigationService
{
    public override INavigationService InitializeNavigation(IEnumerable<INavigationPage> navigationPages)
    {
        // Every entry must be a NavigationTabPage, or the cast throws; only a direct TabbedPage
        // base matches, and with no match parent is null and the next line throws.
        NavigationTabPage parent = (NavigationTabPage)navigationPages.FirstOrDefault(c => ((NavigationTabPage)c).Page.BaseType == typeof(TabbedPage));
        TabbedPage tabbedPage = (TabbedPage)Activator.CreateInstance(parent.Page);
        tabbedPage.Behaviors.Add(new TabbedPageBehavior());
        tabbedPage.BindingContext = GetViewModelInstance(parent.ViewModel);
        // Tabs are added in the order the descriptions are enumerated, which sets the indexes
        // JumpToSection uses.
        foreach (NavigationTabPage page in navigationPages.Where(c => ((NavigationTabPage)c).Page.BaseType != typeof(TabbedPage)))
        {
            Page tabPage = (Page)Activator.CreateInstance(page.Page);
            tabPage.BindingContext = GetViewModelInstance(page.ViewModel);
            tabPage.Behaviors.Add(new PageLifeCycleAwareBehavior());
            var tabItem = new NavigationPage(tabPage)
            {
                Title = page.Title,
                IconImageSource = page.Icon,
                AutomationId = page.Page.Name
            };
            // Flagged tabs get a red "!" badge with white text.
            if (page.IsBadgeShowing)
            {
                TabBadge.SetBadgeText(tabItem, "!");
                TabBadge.SetBadgeColor(tabItem, Colors.Red);
                TabBadge.SetBadgeTextColor(tabItem, Colors.White);
            }
            tabbedPage.Children.Add(tabItem);
        }
        MainPage = new NavigationPage(tabbedPage);
        return this;
    }

    /// <summary>
    /// Index 0 is the first non-container entry; an index outside the children throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public override void JumpToSection(int index)
    {
        TabbedPage tabbedPage = MainPage.RootPage as TabbedPage;
        var tabbedPageChild = tabbedPage.Children[index];
        tabbedPage.CurrentPage = tabbedPageChild;
    }
}
