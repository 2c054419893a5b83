/*
 * Holds the side menu: four fixed entries titled from localized resources, each bound to the same
 * tap handler, plus a version line built from the app version service at construction.
 */
using System.Collections.ObjectModel;
using NordeTor.UI.Models;
using NordeTor.UI.Resources;
using NordeTor.UI.Utilities;
using NordeTor.BL.Interfaces;

namespace NordeTor.UI.ViewModels
{
    public class MasterViewModel : BaseViewModel
    {
        private string _version;

        public string Version
        {
            get => _version;
            set => SetProperty(ref _version, value);
        }

        private ObservableCollection<MenuItem> _menuItems;

        public ObservableCollection<MenuItem> MenuItems
        {
            get => _menuItems;
            set => SetProperty(ref _menuItems, value);
        }

        public MasterViewModel()
        {
            MenuItems = new ObservableCollection<MenuItem>();             
            // The order of these Add calls sets the order in which the entries appear and the
            // positions UpdateDetailPage finds by title.
            MenuItems.Add(new MenuItem() { Title = AppResources.MenuName_Decvices, Command = new Command(MenuItemTappedHandler) });
            MenuItems.Add(new MenuItem() { Title = AppResources.MenuName_HOBOFileViewer, Command = new Command(MenuItemTappedHandler) });
            MenuItems.Add(new MenuItem() { Title = AppResources.MenuName_Settings, Command = new Command(MenuItemTappedHandler) });
            MenuItems.Add(new MenuItem() { Title = AppResources.MenuName_Help, Command = new Command(MenuItemTappedHandler) });

            var version = Bootstrapper.Container.GetInstance<IAppVersion>().GetVersion();
            var build = Bootstrapper.Container.GetInstance<IAppVersion>().GetBuild();
            // Version "2.1" and build "45" give "Version 2.1(45)", with no space before the
            // parenthesis.
            Version = "Version " + version + "(" + build + ")";
        }

        internal void UpdateDetailPage(MenuItem selectedItem)
        {
            // Lookup is by title, so the first entry with a matching title wins, and -1 results
            // when the title is absent.
            var pageTitles = MenuItems.Select(s => s.Title).ToList();
            var index = pageTitles.IndexOf(selectedItem.Title);
        }

        void MenuItemTappedHandler(object obj)
        {
        }
    }
}
