using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LightInject;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Mopups.Pages;
using Mopups.Services;
using NordeTor.BL.Helpers;
using NordeTor.UI.Behaviors;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;

namespace NordeTor.UI.Services.NavigationService
{
    /// <summary>
    /// Base of the platform navigation services. Resolves pages from the configured mappings,
    /// creates their view models through the container, and pushes pages on the main page's
    /// navigation stack and popups on the popup stack. A page that fails to build or show is
    /// logged and reported as not navigated. Subclasses build the main page.
    /// </summary>
    public abstract class NavigationService : INavigationService
    {
        #region Fields

        readonly Dictionary<Type, Type> _viewModelMappings = new();
        readonly Dictionary<string, Type> _keyMappings = new();

        #endregion

        #region Properties

        /// <summary>
        /// The root navigation page, set by <see cref="InitializeNavigation"/>.
        /// </summary>
        protected NavigationPage MainPage { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// A later mapping of the same view model replaces the earlier one.
        /// </summary>
        public INavigationService ConfigureMapping(Type viewModel, Type page)
        {
            _viewModelMappings[viewModel] = page;
            return this;
        }

        /// <summary>
        /// A later mapping of the same key replaces the earlier one.
        /// </summary>
        public INavigationService ConfigureMapping(string key, Type page)
        {
            _keyMappings[key] = page;
            return this;
        }

        public abstract INavigationService InitializeNavigation(IEnumerable<INavigationPage> navigationPages);

        public abstract void JumpToSection(int index);

        public Page GetMainPage() => MainPage;

        public Task<bool> NavigateToAsync<TViewModel>(DisplayType displayType)
        {
            return NavigateToAsync<TViewModel>(null, displayType);
        }

        /// <summary>
        /// The navigation data goes to the page's constructor; the view model from the container
        /// becomes the page's binding context.
        /// </summary>
        public Task<bool> NavigateToAsync<TViewModel>(object navigationData, DisplayType displayType = DisplayType.Page)
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    if (!_viewModelMappings.TryGetValue(typeof(TViewModel), out var pageType))
                    {
                        throw new KeyNotFoundException($"No page is mapped to {typeof(TViewModel).Name}");
                    }

                    var page = CreatePage(pageType, navigationData);
                    page.BindingContext = GetViewModelInstance(typeof(TViewModel));
                    page.Behaviors.Add(new PageLifeCycleAwareBehavior());
                    await ShowPage(page, displayType);
                    return true;
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, ex.Message, ex.StackTrace);
                    return false;
                }
            });
        }

        /// <summary>
        /// The navigation data goes to the page's constructor; the page brings its own binding
        /// context.
        /// </summary>
        public Task<bool> NavigateToAsync(string key, DisplayType displayType = DisplayType.Page, object navigationData = null)
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    if (!_keyMappings.TryGetValue(key, out var pageType))
                    {
                        throw new KeyNotFoundException($"No page is mapped to the key {key}");
                    }

                    var page = CreatePage(pageType, navigationData);
                    await ShowPage(page, displayType);
                    return true;
                }
                catch (Exception ex)
                {
                    ApplicationLogger._LogError(this, ex.Message, ex.StackTrace);
                    return false;
                }
            });
        }

        /// <summary>
        /// The popup in front is closed; without one, the page on top is popped.
        /// </summary>
        public Task NavigateBack()
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                if (MopupService.Instance.PopupStack.Count > 0)
                {
                    await MopupService.Instance.PopAsync();
                }
                else if (MainPage.Navigation.NavigationStack.Count > 1)
                {
                    await MainPage.Navigation.PopAsync();
                }
            });
        }

        /// <summary>
        /// The popup in front is closed too.
        /// </summary>
        public Task PopToRoot()
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                if (MopupService.Instance.PopupStack.Count > 0)
                {
                    await MopupService.Instance.PopAsync();
                }
                await MainPage.Navigation.PopToRootAsync();
            });
        }

        public Task PushPopupAsync(Page page)
        {
            return MainThread.InvokeOnMainThreadAsync(() => ShowPage(page, DisplayType.Popup));
        }

        /// <summary>
        /// Popping an empty popup stack does nothing.
        /// </summary>
        public Task PopPopupAsync()
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                if (MopupService.Instance.PopupStack.Count > 0)
                {
                    await MopupService.Instance.PopAsync();
                }
            });
        }

        /// <summary>
        /// Loops until the stack is empty, so popups pushed meanwhile are removed too.
        /// </summary>
        public Task PopAllPopup()
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                while (MopupService.Instance.PopupStack.Count > 0)
                {
                    await MopupService.Instance.PopAllAsync();
                }
            });
        }

        public Task HideDialog() => PopPopupAsync();

        /// <summary>
        /// The popup on top goes first; without one, the modal page on top is closed.
        /// </summary>
        public Task RemoveModalPageAsync()
        {
            return MainThread.InvokeOnMainThreadAsync(async () =>
            {
                if (MopupService.Instance.PopupStack.Count > 0)
                {
                    await MopupService.Instance.PopAsync();
                }
                else if (MainPage?.Navigation.ModalStack.Count > 0)
                {
                    await MainPage.Navigation.PopModalAsync();
                }
            });
        }

        /// <summary>
        /// Resolves the view model from the container and starts its initialisation.
        /// </summary>
        protected object GetViewModelInstance(Type viewModelType)
        {
            var viewModel = Bootstrapper.Container.GetInstance(viewModelType);

            if (viewModel is IViewModel initializable)
            {
                initializable.InitializeAsync().SafeFireAndForget(null, true);
            }

            return viewModel;
        }

        /// <summary>
        /// Without navigation data the parameterless constructor is used.
        /// </summary>
        Page CreatePage(Type pageType, object navigationData)
        {
            return navigationData == null
                ? (Page)Activator.CreateInstance(pageType)
                : (Page)Activator.CreateInstance(pageType, navigationData);
        }

        /// <summary>
        /// A popup page goes on the popup stack, any other page is shown modally when a popup is
        /// asked for.
        /// </summary>
        async Task ShowPage(Page page, DisplayType displayType)
        {
            if (displayType == DisplayType.Popup)
            {
                if (page is PopupPage popupPage)
                {
                    await MopupService.Instance.PushAsync(popupPage, true);
                }
                else
                {
                    await MainPage.Navigation.PushModalAsync(page);
                }
            }
            else
            {
                await MainPage.Navigation.PushAsync(page);
            }
        }

        #endregion
    }
}
