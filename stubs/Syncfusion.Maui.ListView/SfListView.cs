// Stand-in for Syncfusion.Maui.ListView (not served by any registry here), written from its
// callers: the XAML and code bind ItemsSource, the item / header / footer / swipe templates, item
// size and spacing, a grid layout, selection mode and background, auto-fit and sticky-footer
// settings, and listen to ItemTapped and QueryItemSize. The items are shown by a MAUI CollectionView.
using System.Collections;

namespace Syncfusion.Maui.ListView
{
    /// <summary>
    /// A list of items shown through a template; a tapped item is selected as the selection mode
    /// allows, and ItemTapped tells of it.
    /// </summary>
    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null, propertyChanged: OnViewPropertyChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnViewPropertyChanged);

        public static readonly BindableProperty HeaderTemplateProperty =
            BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnViewPropertyChanged);

        public static readonly BindableProperty FooterTemplateProperty =
            BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: OnViewPropertyChanged);

        /// <summary>
        /// EndSwipeTemplate and AllowSwiping are only stored in this stub, and no swipe view is
        /// ever shown, whereas Syncfusion's list reveals the swipe template when AllowSwiping is
        /// true.
        /// </summary>
        public static readonly BindableProperty EndSwipeTemplateProperty =
            BindableProperty.Create(nameof(EndSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);

        public static readonly BindableProperty ItemSizeProperty =
            BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 48d);

        public static readonly BindableProperty ItemSpacingProperty =
            BindableProperty.Create(nameof(ItemSpacing), typeof(Thickness), typeof(SfListView), default(Thickness));

        public static readonly BindableProperty ItemsLayoutProperty =
            BindableProperty.Create(nameof(ItemsLayout), typeof(ListViewLayout), typeof(SfListView), null, propertyChanged: OnViewPropertyChanged);

        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single, propertyChanged: OnSelectionModeChanged);

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay);

        /// <summary>
        /// SelectionBackground is only stored here, so selected items look like the others;
        /// Syncfusion's list paints them with this brush.
        /// </summary>
        public static readonly BindableProperty SelectionBackgroundProperty =
            BindableProperty.Create(nameof(SelectionBackground), typeof(Brush), typeof(SfListView), null);

        public static readonly BindableProperty AutoFitModeProperty =
            BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty AllowSwipingProperty =
            BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false);

        /// <summary>
        /// HeaderSize, FooterSize and IsStickyFooter are only stored in this stub, so the header
        /// and footer take their templates' own sizes and scroll with the items.
        /// </summary>
        public static readonly BindableProperty HeaderSizeProperty =
            BindableProperty.Create(nameof(HeaderSize), typeof(double), typeof(SfListView), 48d);

        public static readonly BindableProperty FooterSizeProperty =
            BindableProperty.Create(nameof(FooterSize), typeof(double), typeof(SfListView), 48d);

        public static readonly BindableProperty IsStickyFooterProperty =
            BindableProperty.Create(nameof(IsStickyFooter), typeof(bool), typeof(SfListView), false);

        private readonly CollectionView _collectionView = new CollectionView { SelectionMode = Microsoft.Maui.Controls.SelectionMode.None };

        public SfListView()
        {
            Content = _collectionView;
        }

        /// <summary>Raised when an item is tapped.</summary>
        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        /// <summary>Raised for each item shown, so its size can be changed.</summary>
        public event EventHandler<QueryItemSizeEventArgs> QueryItemSize;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public DataTemplate FooterTemplate
        {
            get => (DataTemplate)GetValue(FooterTemplateProperty);
            set => SetValue(FooterTemplateProperty, value);
        }

        /// <summary>Template of the view revealed by swiping an item towards its start.</summary>
        public DataTemplate EndSwipeTemplate
        {
            get => (DataTemplate)GetValue(EndSwipeTemplateProperty);
            set => SetValue(EndSwipeTemplateProperty, value);
        }

        /// <summary>Height of an item (width in a horizontal list).</summary>
        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        public Thickness ItemSpacing
        {
            get => (Thickness)GetValue(ItemSpacingProperty);
            set => SetValue(ItemSpacingProperty, value);
        }

        public ListViewLayout ItemsLayout
        {
            get => (ListViewLayout)GetValue(ItemsLayoutProperty);
            set => SetValue(ItemsLayoutProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        /// <summary>The selected item (the last one tapped in single selection).</summary>
        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        /// <summary>The selected items.</summary>
        public IList<object> SelectedItems { get; } = new List<object>();

        public Brush SelectionBackground
        {
            get => (Brush)GetValue(SelectionBackgroundProperty);
            set => SetValue(SelectionBackgroundProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        public bool AllowSwiping
        {
            get => (bool)GetValue(AllowSwipingProperty);
            set => SetValue(AllowSwipingProperty, value);
        }

        public double HeaderSize
        {
            get => (double)GetValue(HeaderSizeProperty);
            set => SetValue(HeaderSizeProperty, value);
        }

        public double FooterSize
        {
            get => (double)GetValue(FooterSizeProperty);
            set => SetValue(FooterSizeProperty, value);
        }

        public bool IsStickyFooter
        {
            get => (bool)GetValue(IsStickyFooterProperty);
            set => SetValue(IsStickyFooterProperty, value);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Header and footer templates bind to the list's own binding context.
            _collectionView.Header = HeaderTemplate == null ? null : BindingContext;
            _collectionView.Footer = FooterTemplate == null ? null : BindingContext;
        }

        /// <summary>
        /// Selects the tapped item as the selection mode allows and raises ItemTapped.
        /// </summary>
        private void OnItemTapped(View itemView)
        {
            var item = itemView.BindingContext;
            switch (SelectionMode)
            {
                case SelectionMode.Single:
                    SelectedItems.Clear();
                    SelectedItems.Add(item);
                    SelectedItem = item;
                    break;
                case SelectionMode.Multiple:
                    if (!SelectedItems.Remove(item))
                    {
                        SelectedItems.Add(item);
                    }
                    SelectedItem = SelectedItems.LastOrDefault();
                    break;
            }

            ItemTapped?.Invoke(this, new ItemTappedEventArgs(item, Items.IndexOf(item)));
        }

        private List<object> Items => ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        /// <summary>
        /// Wraps the item template so each item view reports taps and is asked its size.
        /// </summary>
        private DataTemplate WrapItemTemplate(DataTemplate template)
        {
            // Items made by a DataTemplateSelector are not wrapped, so in this stub they raise no
            // ItemTapped or QueryItemSize and are never selected; Syncfusion's list raises
            // ItemTapped for every item.
            if (template == null || template is DataTemplateSelector)
            {
                return template;
            }

            return new DataTemplate(() =>
            {
                var content = template.CreateContent();
                var view = content as View ?? (content as ViewCell)?.View ?? new ContentView();
                view.Margin = ItemSpacing;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (sender, e) => OnItemTapped(view);
                view.GestureRecognizers.Add(tap);
                view.BindingContextChanged += (sender, e) => OnItemViewBound(view);
                return view;
            });
        }

        private void OnItemViewBound(View view)
        {
            if (view.BindingContext == null)
            {
                return;
            }

            // In this stub QueryItemSize is raised only for records, never for the header or
            // footer. The AutoFit modes Height and DynamicHeight are not told apart: either one
            // leaves an unhandled item's height to its content.
            var args = new QueryItemSizeEventArgs(view.BindingContext, Items.IndexOf(view.BindingContext), ItemType.Record, ItemSize);
            QueryItemSize?.Invoke(this, args);
            if (args.Handled)
            {
                view.HeightRequest = args.ItemSize;
            }
            else if (AutoFitMode == AutoFitMode.None)
            {
                view.HeightRequest = ItemSize;
            }
        }

        private static void OnViewPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (SfListView)bindable;
            var collectionView = list._collectionView;
            collectionView.ItemsSource = list.ItemsSource;
            collectionView.ItemTemplate = list.WrapItemTemplate(list.ItemTemplate);
            collectionView.HeaderTemplate = list.HeaderTemplate;
            collectionView.FooterTemplate = list.FooterTemplate;
            collectionView.Header = list.HeaderTemplate == null ? null : list.BindingContext;
            collectionView.Footer = list.FooterTemplate == null ? null : list.BindingContext;
            collectionView.ItemsLayout = list.ItemsLayout is GridLayout grid
                ? new GridItemsLayout(Math.Max(1, grid.SpanCount), ItemsLayoutOrientation.Vertical)
                : LinearItemsLayout.Vertical;
        }

        private static void OnSelectionModeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var list = (SfListView)bindable;
            if ((SelectionMode)newValue == SelectionMode.None)
            {
                list.SelectedItems.Clear();
                list.SelectedItem = null;
            }
        }
    }

    /// <summary>
    /// How the items are laid out.
    /// </summary>
    public abstract class ListViewLayout : BindableObject
    {
    }

    /// <summary>
    /// Items laid out in a grid of SpanCount columns.
    /// </summary>
    public class GridLayout : ListViewLayout
    {
        public static readonly BindableProperty SpanCountProperty =
            BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout), 2);

        public int SpanCount
        {
            get => (int)GetValue(SpanCountProperty);
            set => SetValue(SpanCountProperty, value);
        }
    }

    public enum SelectionMode
    {
        None,
        Single,
        Multiple,
    }

    /// <summary>
    /// How item sizes follow their content.
    /// </summary>
    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight,
    }

    /// <summary>
    /// The kind of a list row.
    /// </summary>
    public enum ItemType
    {
        Record,
        Header,
        Footer,
    }

    /// <summary>
    /// The tapped item and its index.
    /// </summary>
    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object dataItem, int itemIndex)
        {
            DataItem = dataItem;
            ItemIndex = itemIndex;
        }

        public object DataItem { get; }

        public int ItemIndex { get; }
    }

    /// <summary>
    /// The item whose size is asked; set ItemSize and Handled to change it.
    /// </summary>
    public class QueryItemSizeEventArgs : EventArgs
    {
        public QueryItemSizeEventArgs(object dataItem, int itemIndex, ItemType itemType, double itemSize)
        {
            DataItem = dataItem;
            ItemIndex = itemIndex;
            ItemType = itemType;
            ItemSize = itemSize;
        }

        public object DataItem { get; }

        public int ItemIndex { get; }

        public ItemType ItemType { get; }

        public double ItemSize { get; set; }

        public bool Handled { get; set; }
    }
}
