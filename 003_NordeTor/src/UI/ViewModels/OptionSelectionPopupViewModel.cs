/*
 * Drives a popup for picking one option from a list, optionally narrowed by a search box.
 * AllOptions holds the full list and Options the visible one; each change to SearchText rebuilds
 * Options from AllOptions. OnAppearing remembers the option already checked so that Cancel can
 * restore it. The choice is handed back by executing NotifySelectedItemCommand, which must be set
 * before a save or cancel: it receives the selected option on save and null on cancel.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Utilities;

namespace NordeTor.UI.ViewModels
{
    public class OptionSelectionPopupViewModel : BaseViewModel
    {
        private string _title;
        private string _searchText;
        private string _description;
        private ObservableCollection<IOptionItem> _options;
        private ObservableCollection<IOptionItem> _allOptions;
        private IOptionItem _selectedOption;
        private bool _hidePopup;
        private bool _isSaveButtonVisible;
        private string _emptyMessage;
        /// <summary>
        /// The option that was checked when the popup appeared; Cancel puts the checkmark back on
        /// it.
        /// </summary>
        private IOptionItem prevSelectedItem;
        private bool _useCollectionView;
        private bool _isCancelButtonVisible;
        private bool _isSearchBarVisible;

        public ICommand SaveCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand ItemSelectedCommand { get; set; }
        public ICommand NotifySelectedItemCommand { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        public string SearchText
        {
            get => _searchText;
            // The text is stored first and the list is then refiltered at once, so every keystroke
            // updates Options.
            set { SetProperty(ref _searchText, value); FilterOptionsAsPerSearchText(_searchText); }
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public ObservableCollection<IOptionItem> Options
        {
            get => _options;
            set => SetProperty(ref _options, value);
        }

        public ObservableCollection<IOptionItem> AllOptions
        {
            get => _allOptions;
            set => SetProperty(ref _allOptions, value);
        }

        public IOptionItem SelectedOption
        {
            get => _selectedOption;
            set => SetProperty(ref _selectedOption, value);
        }

        public bool HidePopup
        {
            get => _hidePopup;
            set => SetProperty(ref _hidePopup, value);
        }

        public bool IsSaveButtonVisible
        {
            get => _isSaveButtonVisible;
            set => SetProperty(ref _isSaveButtonVisible, value);
        }

        public string EmptyMessage
        {
            get => _emptyMessage;
            set => SetProperty(ref _emptyMessage, value);
        }

        public bool UseCollectionView
        {
            get => _useCollectionView;
            set => SetProperty(ref _useCollectionView, value);
        }

        public bool IsCancelButtonVisible
        {
            get => _isCancelButtonVisible;
            set => SetProperty(ref _isCancelButtonVisible, value);
        }

        public bool IsSearchBarVisible
        {
            get => _isSearchBarVisible;
            set => SetProperty(ref _isSearchBarVisible, value);
        }

        public OptionSelectionPopupViewModel()
        {
            SaveCommand = new Command(HandleSaveCommand);
            CancelCommand = new Command(HandleCancelCommand);
            ItemSelectedCommand = new Command(HandleItemSelectedCommand);
        }

        public override void OnAppearing()
        {
            base.OnAppearing();
            // Options must be filled before the popup appears. The first option with a visible
            // check becomes both the current selection and the one Cancel returns to, or both are
            // null when none is checked.
            prevSelectedItem = SelectedOption = Options.FirstOrDefault(c => c.IsCheckVisible);
        }

        private void FilterOptionsAsPerSearchText(string searchText)
        {
            // Case-insensitive substring match on OptionKey over the full list: "ce" keeps
            // "Celsius" and "Price", and an empty text keeps every option. A new collection
            // replaces Options instead of editing it in place, and the search text is expected to
            // be non-null.
            Options = new ObservableCollection<IOptionItem>(AllOptions.Where(x => 
            (x.OptionKey.ToLower().Contains(searchText.ToLower()))));
        }

        private void HandleCancelCommand(object obj)
        {
            // Only the currently visible options are reset. Matching is by the Option value, so a
            // different object with the same Option gets its check back.
            foreach (var item in Options)
            {
                item.IsCheckVisible = false;
                if (prevSelectedItem != null && item.Option == prevSelectedItem.Option)
                {
                    item.IsCheckVisible = true;
                }
            }
            NavigationService.NavigateBack();
            SelectedOption = null;
            // The caller is told that nothing was chosen, so one that waits for the choice ends
            // its wait.
            NotifySelectedItemCommand.Execute(null);
        }

        private void HandleItemSelectedCommand(object obj)
        {
            // A tapped item that is not an OptionItem leaves the selection null, and the save step
            // then does nothing.
            SelectedOption = obj as OptionItem;
            // With the Save button hidden, a tap commits at once; otherwise the tap only selects,
            // and Save commits.
            if (!IsSaveButtonVisible)
            {
                ExecuteSaveAction();
            }
        }

        private void HandleSaveCommand(object obj)
        {
            ExecuteSaveAction();
        }

        private async Task ExecuteSaveAction()
        {
            // With no selection, Save neither closes the popup nor notifies the caller.
            if (SelectedOption != null)
            {
                // Closing first means the caller receives the choice after the popup is gone. When
                // HidePopup is false, the popup stays open and the caller is notified while it is
                // still shown.
                if (HidePopup)
                {
                    await NavigationService.NavigateBack();
                }

                NotifySelectedItemCommand.Execute(SelectedOption);
            }
        }
    }
}
