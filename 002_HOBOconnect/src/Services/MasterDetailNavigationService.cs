/*
 * Builds and runs a flyout-based navigation shell: InitializeNavigation must run first, since it
 * stores the navigation items, creates the flyout and its view model, shows the devices page and
 * subscribes to badge and theme messages. Taps on flyout items go through NavigationItemTapped to
 * JumpToSection, which marks one item selected and swaps the flyout's detail page. Detail pages
 * are built on demand by GetPageInstance, bound to their view model and wrapped in a
 * NavigationPage, then kept in a cache unless their type carries DisableCacheAttribute.
 */
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using HOBOconnect.Pages.MasterDetail;
using HOBOconnect.ViewModels;
using LightInject;
using NordeTor.BL.Helpers;
using NordeTor.BL.Messages;
using NordeTor.UI.Behaviors;
using NordeTor.UI.Pages;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using NordeTor.UI.ViewModels.Dashboard;
using NordeTor.UI.ViewModels.HoboFileViewer;
using LorraVex;
using Command = Microsoft.Maui.Controls.Command;

namespace HOBOconnect.Services;

public class MasterDetailNavigationService : NavigationService
{
    /// <summary>
    /// Keyed by view model type, not page type, and holds the NavigationPage wrapper, so a later
    /// request for the same view model type returns that same wrapper.
    /// </summary>
    readonly Dictionary<Type, Page> _cachedPages = new();
    FlyoutPage MasterDetailPage;

    public ObservableCollection<INavigationPage> NavigationPages { get; set; } = new();
    public ICommand NavigationItemTappedCommand { get; private set; }

    void ChangeDetaiPage(Type pageType)
    {
        var page = NavigationPages.FirstOrDefault(p => p.Page.Equals(pageType));

        if (page is not null)
        {
            var instance = GetPageInstance(page.Page, page.ViewModel);
            MasterDetailPage.Detail = instance;
        }
    }

    /// <summary>
    /// The steps depend on each other: NavigationPages must be filled before ChangeDetaiPage
    /// searches it, and MasterDetailPage must exist before its Detail is set. The navigation pages
    /// passed in must not be empty, because First() throws on an empty sequence.
    /// </summary>
    public override INavigationService InitializeNavigation(IEnumerable<INavigationPage> navigationPages)
    {
        GalraLio.AppMessenger.Subscribe<BadgeValueChangeMessage>(UpdateBadgeMessage);
        NavigationPages = new ObservableCollection<INavigationPage>(navigationPages);

        //Set the command for navigation item tapped action
        NavigationItemTappedCommand = new Command(NavigationItemTapped);

        MasterDetailPage = (FlyoutPage)Activator.CreateInstance(typeof(DesktopMainPage));
        MasterDetailPage.BindingContext = GetViewModelInstance(typeof(MainViewModel));

        NavigationPages.First().IsSelected = true;
        ChangeDetaiPage(typeof(DevicesPage));

        MainPage = new NavigationPage(MasterDetailPage);

        // Turns every item off and then turns the selected one back on, so anything reacting to
        // IsSelected sees the selection set again after a theme change.
        GalraLio.AppMessenger.Subscribe<ThemeChangedMessage>(e =>
        {
            var selectedPage = NavigationPages.First(x => x.IsSelected);

            foreach (var page in NavigationPages)
            {
                page.IsSelected = false;
            }

            selectedPage.IsSelected = true;
        });

        return this;
    }

    /// <summary>
    /// Only ever hides a badge, when the new value is null, empty or whitespace; a non-blank value
    /// leaves IsBadgeShowing unchanged.
    /// </summary>
    void UpdateBadgeMessage(BadgeValueChangeMessage message)
    {
        if (NavigationPages[message.Index] is not null && string.IsNullOrWhiteSpace(message.NewBadgeValue))
        {
            NavigationPages[message.Index].IsBadgeShowing = false;
        }
    }

    void NavigationItemTapped(object obj)
    {
        if (obj is not INavigationPage page)
        {
            return;
        }

        // IndexOf returns -1 for an item that is not in the collection.
        var pageIndex = NavigationPages.IndexOf(page);

        //Do nothing if the user is clicking the currently selected page
        if (NavigationPages.Any(x => x.IsSelected) && NavigationPages.IndexOf(NavigationPages.First(x => x.IsSelected)) == pageIndex)
        {
            return;
        }

        // Jump to selected page
        JumpToSection(pageIndex);
        //Change share pop up content
        Bootstrapper.Container.GetInstance<MainViewModel>().OnPagechanged(pageIndex);
    }

    /// <summary>
    /// The index must be within the NavigationPages range, as the indexer is used without a bounds
    /// check.
    /// </summary>
    public override void JumpToSection(int index)
    {
        var page = NavigationPages[index];

        SetSelectedPage(page);
        ChangeDetaiPage(page.Page);
    }

    Page GetPageInstance(Type typeOfPage, Type ViewModelType)
    {
        if (_cachedPages.ContainsKey(ViewModelType))
        {
            return _cachedPages[ViewModelType];
        }

        // Reached on a cache miss, and on every call for pages marked DisableCacheAttribute, so
        // those pages get a new instance and a new view model each time.
        var page = (Page)Activator.CreateInstance(typeOfPage);

        page.BindingContext = GetViewModelInstance(ViewModelType);
        page.Behaviors.Add(new PageLifeCycleAwareBehavior());

        var navPage = new NavigationPage(page);

        //If page has DisableCache attribute then do not cache it
        if (ShouldCachePage(typeOfPage))
        {
            _cachedPages.Add(ViewModelType, navPage);
        }

        return navPage;
    }

    void SetSelectedPage(INavigationPage selectedPage)
    {
        foreach (var page in NavigationPages)
        {
            page.IsSelected = false;
        }

        selectedPage.IsSelected = true;
    }

    bool ShouldCachePage(Type typeOfPage)
    {
        var isCachingDisabled = typeOfPage.GetCustomAttribute(typeof(DisableCacheAttribute)) is not null;
        return !isCachingDisabled;
    }
}
