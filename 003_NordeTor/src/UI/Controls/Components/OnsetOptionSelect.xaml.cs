/*
 * A MAUI content view that lists option items in either a ListView or a CollectionView, and shows
 * an empty-message view instead of the list when the collection is empty. Assigning Options
 * subscribes to that collection's CollectionChanged, so each change reruns the height estimate.
 * Clicks, taps and CollectionView selections each pass through the warning check and then
 * ProcessItemTapped. That method closes open context menus, toggles check marks under the single,
 * multiple and mandatory rules, and then runs ItemSelected and raises ItemTapped. When scrolling
 * is disabled, the ListView is sized to the cell heights that cells report, plus its header and
 * footer.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using NordeTor.UI.EventArguments;
using NordeTor.UI.Models.Options;
using NordeTor.UI.Resources;
using NordeTor.UI.Services.DialogService;
using NordeTor.UI.Utilities;
using LightInject;
using NordeTor.UI.Converters;

using Microsoft.Maui;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;

namespace NordeTor.UI.Controls.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OnsetOptionSelect : ContentView
    {
        /// <summary>
        /// Measured cell heights keyed by the string each cell reports; a repeated key overwrites
        /// its earlier height. GetCellHeights uses these sizes only once the entry count equals
        /// Options.Count.
        /// </summary>
        private readonly Dictionary<string, double> _sizeOfCells = new Dictionary<string, double>();
        /// <summary>
        /// Set to 50 in the constructor. Used as the height of a row with no description, as the
        /// fixed row height off iOS, and as the whole height when Options is null.
        /// </summary>
        private int extraRowHeight;
        /// <summary>
        /// Total from the last CalculateHeight run, before the 400 cap. The scroll methods act only
        /// when this reached 400, that is, when the view was capped and its content can overflow.
        /// </summary>
        private int calculatedHeight;

        public static readonly BindableProperty ItemSelectedProperty = BindableProperty.Create("ItemSelected", typeof(ICommand), typeof(OnsetOptionSelect));
        public static readonly BindableProperty ItemDeletedProperty = BindableProperty.Create("ItemDeleted", typeof(ICommand), typeof(OnsetOptionSelect));

        public static readonly BindableProperty IsScrollDisabledProperty =
            BindableProperty.Create("IsScrollDisabled", typeof(bool), typeof(OnsetOptionSelect),
                false);

        public static readonly BindableProperty EmptyMessageProperty =
            BindableProperty.Create("EmptyMessage", typeof(string), typeof(OnsetOptionSelect),
                AppResources.OptionSelectEmptyMessageText);

        public static readonly BindableProperty IsMultipleSelectProperty =
            BindableProperty.Create("IsMultipleSelect", typeof(bool), typeof(OnsetOptionSelect),
                false);

        public static readonly BindableProperty IsEditableProperty =
            BindableProperty.Create(nameof(IsEditable), typeof(bool), typeof(OnsetOptionSelect), false);

        public static readonly BindableProperty IsMandatoryProperty =
            BindableProperty.Create(nameof(IsMandatory), typeof(bool), typeof(OnsetOptionSelect), false);

        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty =
            BindableProperty.Create("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility),
                typeof(OnsetOptionSelect), ScrollBarVisibility.Always);

        public static readonly BindableProperty VerticalScrollBarVisibilityProperty =
            BindableProperty.Create("VerticalScrollBarVisibility", typeof(ScrollBarVisibility),
                typeof(OnsetOptionSelect), ScrollBarVisibility.Always);

        /// <summary>
        /// The default value creator gives each instance its own empty collection, so the
        /// constructor's null check finds a collection to subscribe to. Replacing the collection
        /// runs OnOptionSelect.
        /// </summary>
        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create("Options", typeof(ObservableCollection<IOptionItem>), typeof(OnsetOptionSelect),
                null, propertyChanged: OnOptionSelect, defaultValueCreator: _ => new ObservableCollection<IOptionItem>());

        /// <summary>
        /// Switching this shows exactly one of the two list controls; see
        /// OnUseCollectionPropertyChanged.
        /// </summary>
        public static readonly BindableProperty UseCollectionViewProperty =
            BindableProperty.Create(nameof(UseCollectionView), typeof(bool), typeof(OnsetOptionSelect), false, propertyChanged: OnUseCollectionPropertyChanged);

        public ICommand LongPressed { get; set; }
        public ICommand Clicked { get; set; }
        public event EventHandler<OptionSelectEventArgs> ItemTapped;

        public ICommand ItemSelected
        {
            get => (ICommand)GetValue(ItemSelectedProperty);
            set => SetValue(ItemSelectedProperty, value);
        }

        public ICommand ItemDeleted
        {
            get => (ICommand)GetValue(ItemDeletedProperty);
            set => SetValue(ItemDeletedProperty, value);
        }

        /// <summary>
        /// Bound from the item template; it forwards the item to the bindable ItemDeleted command.
        /// </summary>
        public ICommand ItemDeletedInternal { get; set; }

        public bool IsScrollDisabled
        {
            get => (bool)GetValue(IsScrollDisabledProperty);
            set
            {
                SetValue(IsScrollDisabledProperty, value);
                // A data binding sets the value without passing through this setter, so this refit
                // happens only on direct assignment.
                SetHeightOfListView();
            }
        }

        public string EmptyMessage
        {
            get => (string)GetValue(EmptyMessageProperty);
            set
            {
                SetValue(EmptyMessageProperty, value);
            }
        }

        public bool IsMultipleSelect
        {
            get => (bool)GetValue(IsMultipleSelectProperty);
            set
            {
                SetValue(IsMultipleSelectProperty, value);
            }
        }

        public bool IsEditable
        {
            get => (bool)GetValue(IsEditableProperty);
            set { SetValue(IsEditableProperty, value); }
        }

        public bool IsMandatory
        {
            get => (bool)GetValue(IsMandatoryProperty);
            set { SetValue(IsMandatoryProperty, value); }
        }

        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty);
            set => SetValue(HorizontalScrollBarVisibilityProperty, value);
        }

        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty);
            set => SetValue(VerticalScrollBarVisibilityProperty, value);
        }

        private static void OnUseCollectionPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as OnsetOptionSelect;
            var useCollectionView = (bool)newValue;

            // The two controls are kept mutually exclusive: true shows only the CollectionView,
            // false only the ListView.
            control.optionSelectlist.IsVisible = !useCollectionView;
            control.optionSelectCollection.IsVisible = useCollectionView;
        }

        public bool UseCollectionView
        {
            get => (bool)GetValue(UseCollectionViewProperty);
            set => SetValue(UseCollectionViewProperty, value);
        }

        /// <summary>
        /// Estimates the control height from the item count. Rows with a description count 70 and
        /// rows without count extraRowHeight (50). For example, two described items and one bare
        /// item give 70+70+50 = 190. Seven described items give 490, which is capped to 400.
        /// </summary>
        private void CalculateHeight()
        {
            if (Options != null)
            {
                calculatedHeight = 0;

                foreach (var item in Options)
                {
                    if (string.IsNullOrEmpty(item.OptionDescription))
                    {
                        calculatedHeight += extraRowHeight;
                    }
                    else
                    {
                        calculatedHeight += 70;
                    }
                }

                if (calculatedHeight > 400)
                {
                    HeightRequest = 400;
                }
                else
                {
                    HeightRequest = calculatedHeight;
                }

                // With fixed-height rows, iOS uses 60 when any description is longer than 50
                // characters and 45 otherwise. Other platforms use extraRowHeight.
                if (!optionSelectlist.HasUnevenRows)
                {
                    if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
                    {
                        optionSelectlist.RowHeight =
                                    Options.Any(c => !string.IsNullOrEmpty(c.OptionDescription) &&
                                                     c.OptionDescription.Length > 50)
                                        ? 60
                                        : 45;
                    }
                    else
                    {
                        optionSelectlist.RowHeight = extraRowHeight;
                    }
                }
            }
            else
            {
                // With no collection, the view is still given one row's height.
                HeightRequest = extraRowHeight;
            }
        }

        public void ScrollToBottom()
        {
            // Options.Last() is only reached when the last calculation summed to at least 400, so
            // the collection had items at that point. WinUI is excluded from scrolling.
            if (calculatedHeight >= 400 && DeviceInfo.Current.Platform != DevicePlatform.WinUI)
            {
                optionSelectlist.ScrollTo(Options.Last(), position: ScrollToPosition.MakeVisible, true);
            }
        }

        internal void ScrollTo(IOptionItem item, bool animated = true)
        {
            if (calculatedHeight >= 400 && DeviceInfo.Current.Platform != DevicePlatform.WinUI)
            {
                optionSelectlist.ScrollTo(item, position: ScrollToPosition.MakeVisible, animated);
            }
        }

        /// <summary>
        /// Runs whenever Options is replaced. It subscribes the new collection, recalculates the
        /// height, and picks between list and empty message. A null or empty collection shows
        /// EmptyMessageView.
        /// </summary>
        private static void OnOptionSelect(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                (newValue as ObservableCollection<IOptionItem>).CollectionChanged +=
                    (bindable as OnsetOptionSelect).Options_CollectionChanged;
            }

            (bindable as OnsetOptionSelect).CalculateHeight();

            var orignalListView = (bindable as OnsetOptionSelect);
            var observableList = newValue as ObservableCollection<IOptionItem>;
            // This visibility switch runs only on replacement. Later adds or removes go through
            // Options_CollectionChanged, which only recalculates the height.
            if (observableList?.Count > 0)
            {
                orignalListView.optionSelectlist.IsVisible = true;
                orignalListView.EmptyMessageView.IsVisible = false;
            }
            else
            {
                orignalListView.optionSelectlist.IsVisible = false;
                orignalListView.EmptyMessageView.IsVisible = true;
            }
        }

        public ObservableCollection<IOptionItem> Options
        {
            get => (ObservableCollection<IOptionItem>)GetValue(OptionsProperty);
            set
            {
                // SetValue runs OnOptionSelect first, so the height refit below sees the new
                // collection.
                SetValue(OptionsProperty, value);
                SetHeightOfListView();
            }
        }

        public OnsetOptionSelect()
        {
            // The commands are created before InitializeComponent, so they exist when the XAML is
            // loaded.
            LongPressed = new Command(LongPressed_Internal);
            Clicked = new Command(Clicked_Internal);
            ItemDeletedInternal = new Command(ItemDeleted_Internal);
            InitializeComponent();
            extraRowHeight = 50;
            // Subscribes the default collection from the value creator, because OnOptionSelect
            // does not run for the default value.
            if (Options != null)
            {
                Options.CollectionChanged += Options_CollectionChanged;
            }
        }

        /// <summary>
        /// Click path for the item template. A warning item shows its dialog and is not selected.
        /// </summary>
        private void Clicked_Internal(object obj)
        {
            if (HasWarning(obj))
            {
                return;
            }

            ProcessItemTapped(obj as IOptionItem);
        }

        /// <summary>
        /// Returns true after showing the item's warning dialog, which blocks the selection. Null
        /// or non-IOptionItem input returns false. The dialog service is resolved from the
        /// container on each call.
        /// </summary>
        private bool HasWarning(object obj)
        {
            var item = obj as IOptionItem;
            if (item != null && item.HasWarningBeforSelection)
            {
                var dialogService = Bootstrapper.Container.GetInstance<IDialogService>();
                dialogService.ShowMessage(
                    item.WarningTitle,
                    item.WarningMessage,
                    item.WarningDescription,
                    AppResources.ButtonNameOk);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Acts only when the ListView is visible, scrolling is disabled and there is at least one
        /// item. It then fits the ListView height to its cells plus header and footer, so the
        /// content shows without scrolling.
        /// </summary>
        private void SetHeightOfListView()
        {
            if (optionSelectlist.IsVisible && IsScrollDisabled)
            {
                if (Options?.Count > 0)
                {
                    optionSelectlist.IsScrollDisabled = IsScrollDisabled;
                    optionSelectlist.HeightRequest = GetCellHeights() + GetHeaderHeight(true) + GetFooterHeight(true);
                }
            }
        }

        /// <summary>
        /// Uses measured sizes once every item has reported one. For example, cells of 40, 55 and
        /// 60 give 155 + 3×3 = 164. Otherwise it falls back to RowHeight × count, so four rows of
        /// 50 give 200.
        /// </summary>
        private double GetCellHeights()
        {
            if (_sizeOfCells.Count() == Options.Count)
            {
                //Add 3 per item as padding
                return _sizeOfCells.Sum(x => x.Value) + (3 * Options.Count);
            }

            return optionSelectlist.RowHeight * Options.Count;
        }

        private double GetHeaderHeight(bool isListView)
        {
            try
            {
                if (isListView)
                {
                    // A missing header, or one that is not a View, makes the cast yield null.
                    // Reading Height then throws, and the catch below turns that into 0.
                    return (optionSelectlist.Header as Microsoft.Maui.Controls.View).Height;
                }

                return (optionSelectCollection.Header as Microsoft.Maui.Controls.View).Height;
            }
            catch
            {
                return 0;
            }
        }

        private double GetFooterHeight(bool isListView)
        {
            try
            {
                if (isListView)
                {
                    // Same null handling as GetHeaderHeight: a missing footer or a non-View footer
                    // counts as 0.
                    return (optionSelectlist.Footer as Microsoft.Maui.Controls.View).Height;
                }

                return (optionSelectCollection.Footer as Microsoft.Maui.Controls.View).Height;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens the context menu on the pressed item and closes it on every other item, so at most
        /// one menu is open. Items that disallow context actions are ignored.
        /// </summary>
        private void LongPressed_Internal(object obj)
        {
            var item = obj as IOptionItem;
            if (!item.AllowsContextActions)
            {
                return;
            }

            foreach (var i in Options)
            {
                i.IsContextMenuOpen = false;
            }

            item.IsContextMenuOpen = true;
        }

        private void ItemDeleted_Internal(object obj)
        {
            var item = obj as IOptionItem;

            // CanExecute is asked with null, while Execute receives the item.
            if (ItemDeleted != null && ItemDeleted.CanExecute(null))
                ItemDeleted.Execute(item);
        }

        /// <summary>
        /// Public so the view can subscribe it to any assigned collection.
        /// </summary>
        public void Options_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            CalculateHeight();
        }

        private void OptionSelectlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            if (HasWarning(e.Item))
            {
                return;
            }

            ProcessItemTapped(e.Item as IOptionItem);
        }

        /// <summary>
        /// A tap while any menu is open only closes the menus: nothing is toggled and ItemTapped is
        /// not raised. In single-select mode, tapping B while A is checked clears A, checks B and
        /// runs ItemSelected(B). Tapping a checked item unchecks it and still runs ItemSelected,
        /// unless IsMandatory applies.
        /// </summary>
        private void ProcessItemTapped(IOptionItem item)
        {
            //If there is one item context open, then close without selecting
            if (Options.Any(o => o.IsContextMenuOpen))
            {
                foreach (var i in Options)
                {
                    i.IsContextMenuOpen = false;
                }

                return;
            }

            //If not multiselect, then unselect everything before selecting inside of this tap
            if (!IsMultipleSelect)
                Options.ForEach(x =>
                {
                    if (x != item)
                        x.IsCheckVisible = false;
                });

            // Toggles the tapped item itself. Together with the clearing above, single-select
            // leaves at most one item checked.
            item.IsCheckVisible = !item.IsCheckVisible;

            // Checking an item in multi-select mode runs ItemSelected without CanExecute.
            // Unchecking in that mode falls through to the mandatory and plain branches below.
            if (IsMultipleSelect && item.IsCheckVisible)
            {
                ItemSelected?.Execute(item);
            }
            else if (IsMandatory)
            {
                var selectedItem = Options.Any(s => s.IsCheckVisible);

                // Mandatory mode re-checks the item when this tap would leave nothing checked, and
                // skips the command. For example, tapping the only checked item in single-select
                // mode leaves it checked.
                if (!selectedItem)
                {
                    item.IsCheckVisible = true;
                }
                else if (ItemSelected != null && ItemSelected.CanExecute(null))
                {
                    ItemSelected.Execute(item);
                }
            }
            else if (ItemSelected != null && ItemSelected.CanExecute(null))
            {
                ItemSelected.Execute(item);
            }

            // Raised after every toggle, including a mandatory re-check.
            ItemTapped?.Invoke(this, new OptionSelectEventArgs(item));
        }

        private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            var cell = sender as ViewCell;
            var item = cell.BindingContext;
        }

        /// <summary>
        /// A null or empty selection returns at once, so clearing the selection triggers no
        /// processing.
        /// </summary>
        private void CollectionView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.CurrentSelection == null || !e.CurrentSelection.Any())
            {
                return;
            }

            if (((CollectionView)sender).SelectionMode == SelectionMode.Multiple)
            {
                // Only the items newly added to the selection are processed on each change.
                foreach (IOptionItem item in e.CurrentSelection.Except(e.PreviousSelection))
                {
                    if (!HasWarning(item))
                    {
                        ProcessItemTapped(item);
                    }
                }
            }
            else
            {
                // Single mode processes the first selected item, and only if it is an IOptionItem.
                var actualItem = e.CurrentSelection.FirstOrDefault();
                var currentItem = actualItem as IOptionItem;
                if (currentItem != null)
                {
                    if (!HasWarning(actualItem))
                    {
                        ProcessItemTapped(currentItem);
                    }
                }
            }
        }

        /// <summary>
        /// Records or updates the height reported for a cell key. Once as many sizes are known as
        /// there are items and scrolling is disabled, it refits the ListView height to the measured
        /// values.
        /// </summary>
        private void OnsetViewCell_CellSizeChanged(object sender, (string, double) e)
        {
            if (_sizeOfCells.ContainsKey(e.Item1))
            {
                _sizeOfCells[e.Item1] = e.Item2;
            }
            else
            {
                _sizeOfCells.Add(e.Item1, e.Item2);
            }

            if (IsScrollDisabled && _sizeOfCells.Count() == Options.Count)
            {
                SetHeightOfListView();
            }
        }
    }
}
