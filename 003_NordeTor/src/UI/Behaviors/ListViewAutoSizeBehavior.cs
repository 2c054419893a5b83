using System.Collections;
using System.Collections.Specialized;

namespace NordeTor.UI.Behaviors;

/// <summary>
/// Sizes a ListView to its rows: HeightRequest becomes the number of items times RowHeight. It
/// follows changes of ItemsSource, of its collection and of RowHeight; a list without a fixed
/// RowHeight is left as it is.
/// </summary>
public class ListViewAutoSizeBehavior : BehaviorBase<ListView>
{
    private INotifyCollectionChanged _observedItems;

    protected override void OnAttachedTo(ListView bindable)
    {
        base.OnAttachedTo(bindable);
        bindable.PropertyChanged += OnListViewPropertyChanged;
        ObserveItems(bindable.ItemsSource);
        UpdateHeight();
    }

    protected override void OnDetachingFrom(ListView bindable)
    {
        bindable.PropertyChanged -= OnListViewPropertyChanged;
        ObserveItems(null);
        base.OnDetachingFrom(bindable);
    }

    private void OnListViewPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == ItemsView<Cell>.ItemsSourceProperty.PropertyName)
        {
            ObserveItems(AssociatedObject?.ItemsSource);
            UpdateHeight();
        }
        else if (e.PropertyName == ListView.RowHeightProperty.PropertyName)
        {
            UpdateHeight();
        }
    }

    private void ObserveItems(IEnumerable items)
    {
        if (_observedItems != null)
        {
            _observedItems.CollectionChanged -= OnItemsChanged;
        }

        _observedItems = items as INotifyCollectionChanged;

        if (_observedItems != null)
        {
            _observedItems.CollectionChanged += OnItemsChanged;
        }
    }

    private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        UpdateHeight();
    }

    private void UpdateHeight()
    {
        var listView = AssociatedObject;

        // RowHeight is -1 until a fixed height is given.
        if (listView == null || listView.RowHeight <= 0)
        {
            return;
        }

        var count = listView.ItemsSource?.Cast<object>().Count() ?? 0;
        listView.HeightRequest = count * listView.RowHeight;
    }
}
