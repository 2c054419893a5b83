/*
 * A MAUI list control that shows IOptionItem entries and lets the user pick one or several of
 * them. Item templates call the Clicked, LongPressed and ItemDeletedInternal commands. A tap runs
 * through Clicked_Internal and HasWarning to ProcessItemTapped, which sets each item's
 * IsCheckVisible flag, runs ItemSelected and raises ItemTapped. A long press opens the context
 * menu of one item, and the next tap only closes it. The constructor wraps the XAML content in a
 * scroll view, which ScrollTo and ScrollToBottom depend on; turning IsScrollDisabled on removes
 * that wrapper again.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using LightInject;
using Microsoft.Maui.Controls.Xaml;

namespace NordeTor.UI.Controls.Components
{
    using Converters;
    using Models.Options;
    using Resources;
    using Services.DialogService;
    using Utilities;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OptionSelectList
    {
        /// <summary>
        /// Created before InitializeComponent and holds the XAML content unless scrolling is
        /// disabled. ScrollTo and ScrollToBottom scroll through it.
        /// </summary>
        private readonly ScrollView _mainScroll;
        /// <summary>
        /// Built in the constructor with a predicate that reads IsEnabled. A long press on an item
        /// that allows context actions opens its menu.
        /// </summary>
        public ICommand LongPressed { get; set; }
        public ICommand Clicked { get; set; }

        /// <summary>
        /// Raised after a tap has passed the enabled, warning and context-menu checks, whichever
        /// selection branch ran.
        /// </summary>
        public event EventHandler<EventArguments.OptionSelectEventArgs> ItemTapped;

        public static readonly BindableProperty ItemSelectedProperty =
            BindableProperty.Create(
                propertyName: "ItemSelected",
                returnType: typeof(ICommand),
                declaringType: typeof(OptionSelectList),
                defaultValue: null,
                defaultBindingMode: BindingMode.OneWay);
        public ICommand ItemSelected
        {
            get { return (ICommand)GetValue(ItemSelectedProperty); }
            set { SetValue(ItemSelectedProperty, value); }
        }

        public static readonly BindableProperty ItemDeletedProperty =
            BindableProperty.Create(propertyName: "ItemDeleted",
                returnType: typeof(ICommand),
                declaringType: typeof(OptionSelectList),
                defaultValue: null,
                defaultBindingMode: BindingMode.OneWay);

        public ICommand ItemDeleted
        {
            get { return (ICommand)GetValue(ItemDeletedProperty); }
            set { SetValue(ItemDeletedProperty, value); }
        }

        /// <summary>
        /// Item templates call this command. It forwards the item to ItemDeleted only when
        /// ItemDeleted exists and CanExecute(null) is true.
        /// </summary>
        public ICommand ItemDeletedInternal { get; set; }

        public static readonly BindableProperty IsScrollDisabledProperty =
            BindableProperty.Create(
                propertyName: "IsScrollDisabled",
                returnType: typeof(bool),
                declaringType: typeof(OptionSelectList),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: ScrollDisabledChanged);

        /// <summary>
        /// Only the change to true does anything: the scroll view's inner content moves up to
        /// become Content, and _mainScroll is left empty. Setting the property back to false does
        /// not wrap the content again.
        /// </summary>
        private static void ScrollDisabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (OptionSelectList)bindable;

            if ((bool)newValue)
            {
                var scroll = control.Content as ScrollView;
                if (scroll != null)
                {
                    var innerView = scroll.Content;
                    // The view is detached from the scroll view before it is given to the control,
                    // so it never has two parents.
                    scroll.Content = null;
                    control.Content = innerView;
                }
            }
        }

        public bool IsScrollDisabled
        {
            get { return (bool)GetValue(IsScrollDisabledProperty); }
            set { SetValue(IsScrollDisabledProperty, value); }
        }

        public static readonly BindableProperty EmptyMessageProperty =
            BindableProperty.Create(
                propertyName: "EmptyMessage",
                returnType: typeof(string),
                declaringType: typeof(OptionSelectList),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.OneWay);
        public string EmptyMessage
        {
            get { return (string)GetValue(EmptyMessageProperty); }
            set { SetValue(EmptyMessageProperty, value); }
        }

        public static readonly BindableProperty IsMultipleSelectProperty =
            BindableProperty.Create(
                propertyName: "IsMultipleSelect",
                returnType: typeof(bool),
                declaringType: typeof(OptionSelectList),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay);
        public bool IsMultipleSelect
        {
            get { return (bool)GetValue(IsMultipleSelectProperty); }
            set { SetValue(IsMultipleSelectProperty, value); }
        }

        public static readonly BindableProperty IsEditableProperty =
            BindableProperty.Create(
                propertyName: "IsEditable",
                returnType: typeof(bool),
                declaringType: typeof(OptionSelectList),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay);
        public bool IsEditable
        {
            get { return (bool)GetValue(IsEditableProperty); }
            set { SetValue(IsEditableProperty, value); }
        }

        public static readonly BindableProperty IsMandatoryProperty =
            BindableProperty.Create(
                propertyName: "IsMandatory",
                returnType: typeof(bool),
                declaringType: typeof(OptionSelectList),
                defaultValue: true,
                defaultBindingMode: BindingMode.OneWay);
        public bool IsMandatory
        {
            get { return (bool)GetValue(IsMandatoryProperty); }
            set { SetValue(IsMandatoryProperty, value); }
        }

        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create(
                propertyName: "Options",
                returnType: typeof(ObservableCollection<IOptionItem>),
                declaringType: typeof(OptionSelectList),
                defaultValueCreator: bindable => new ObservableCollection<IOptionItem>(),
                defaultBindingMode: BindingMode.TwoWay);
        public ObservableCollection<IOptionItem> Options
        {
            get { return (ObservableCollection<IOptionItem>)GetValue(OptionsProperty); }
            set { SetValue(OptionsProperty, value); }
        }

        public OptionSelectList()
        {
            // The style is looked up by key among the app resources when the control is built.
            _mainScroll = new ScrollView { Style = (Style)LorraVex.Abstractions.Utilities.MauiUtilities.GetResource("EndToEndScrollViewStyle") };
            LongPressed = new Command(LongPressed_Internal, false, obj => IsEnabled);
            Clicked = new Command(Clicked_Internal, false, obj => IsEnabled);
            ItemDeletedInternal = new Command(ItemDeleted_Internal);

            // Builds Content from the XAML, including the list container that the scroll methods
            // index. It must run before the wrapping below.
            InitializeComponent();

            // In the constructor this is usually still the default false, so the content gets
            // wrapped. A later true value undoes this through ScrollDisabledChanged.
            if (!IsScrollDisabled)
            {
                var innerView = Content;
                Content = null;
                _mainScroll.Content = innerView;
                Content = _mainScroll;
            }

            // Subscribes to the collection that Options holds when the constructor runs. A
            // collection assigned to Options afterwards is not subscribed here.
            Options.CollectionChanged += Options_CollectionChanged;
        }

        /// <summary>
        /// A new layout pass is forced only when items are added. Removals and resets carry no
        /// NewItems and are skipped.
        /// </summary>
        void Options_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            //If an item is Added
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                ForceLayout();
            }
        }

        internal void ScrollTo(IOptionItem optionItem)
        {
            if (!IsScrollDisabled)
            {
                // Expects list.Children to match Options index by index. For example, an item in
                // the third position gives index 2. An item that is not found falls back to index
                // 0, and Options[0] throws when Options is empty.
                var index = Options.IndexOf(Options.FirstOrDefault(x => x == optionItem) ?? Options[0]);
                // The animated scroll is queued on the main thread, so this method returns before
                // the scroll runs.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await _mainScroll.ScrollToAsync(list.Children[index] as Element, ScrollToPosition.MakeVisible, true);
                });
            }
        }

        internal void ScrollToBottom()
        {
            if (!IsScrollDisabled)
            {
                // With three items the index is 2. An empty collection gives -1, and
                // list.Children[-1] then throws inside the queued action.
                var index = Options.Count - 1;
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await _mainScroll.ScrollToAsync(list.Children[index] as Element, ScrollToPosition.MakeVisible, true);
                });
            }
        }

        private void Clicked_Internal(object obj)
        {
            var item = (IOptionItem)obj;

            // Disabled items ignore taps completely: no warning is shown and the selection does
            // not change.
            if (item is { OptionEnabled: false })
            {
                return;
            }

            // An item that needs a warning shows the dialog instead, and that tap is dropped
            // without selecting the item.
            if (!HasWarning(item))
            {
                ProcessItemTapped(item);
            }
        }

        private void LongPressed_Internal(object obj)
        {
            var item = (IOptionItem)obj;

            // Items that are null, do not allow context actions or are disabled do not open a
            // menu.
            if (item is not { AllowsContextActions: true } || !item.OptionEnabled)
            {
                return;
            }

            // All menus are closed before this one opens, so at most one context menu is open at a
            // time.
            Options.ForEach(o => o.IsContextMenuOpen = false);
            item.IsContextMenuOpen = true;
        }

        private void ItemDeleted_Internal(object obj)
        {
            var item = (IOptionItem)obj;

            if (ItemDeleted != null && ItemDeleted.CanExecute(null))
            {
                ItemDeleted.Execute(item);
            }
        }

        private bool HasWarning(IOptionItem clickedOptionItem)
        {
            if (clickedOptionItem.HasWarningBeforSelection)
            {
                // The dialog service is taken from the container each time a warning is shown.
                var dialogService = Bootstrapper.Container.GetInstance<IDialogService>();

                dialogService.ShowMessage(
                    clickedOptionItem.WarningTitle,
                    clickedOptionItem.WarningMessage,
                    clickedOptionItem.WarningDescription,
                    AppResources.ButtonNameOk);

                return true;
            }

            return false;
        }

        private void ProcessItemTapped(IOptionItem item)
        {
            // we might be in a context menu, so we just close that and don't select anything
            if (Options.Any(o => o.IsContextMenuOpen))
            {
                Options.ForEach(o => o.IsContextMenuOpen = false);
                return;
            }

            // In single-select mode every other item is unchecked first, so at most one check can
            // remain after the toggle.
            if (!IsMultipleSelect)
            {
                Options.ForEach(x =>
                {
                    if (x != item) x.IsCheckVisible = false;
                });
            }

            // Example in single-select mandatory mode: tapping the checked item unchecks it. No
            // item is then checked, so the branch below checks it again, ItemSelected is not run,
            // and ItemTapped is still raised.
            item.IsCheckVisible = !item.IsCheckVisible;

            // In multi-select mode a newly checked item runs ItemSelected without a CanExecute
            // check. An unchecked item falls through: if the list is mandatory and nothing is left
            // checked, it is checked again; otherwise ItemSelected runs with the now unchecked
            // item.
            if (IsMultipleSelect && item.IsCheckVisible)
            {
                ItemSelected?.Execute(item);
            }
            else if (IsMandatory && !Options.Any(s => s.IsCheckVisible))
            {
                item.IsCheckVisible = true;
            }
            else if (ItemSelected != null && ItemSelected.CanExecute(null))
            {
                ItemSelected.Execute(item);
            }

            // Raised after all three branches, including the one where a mandatory check was put
            // back.
            ItemTapped?.Invoke(this, new EventArguments.OptionSelectEventArgs(item));
        }
    }
}
