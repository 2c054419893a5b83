using System.Collections;
using System.Globalization;

namespace NordeTor.UI.Converters;

/// <summary>
/// Shows a row's separator unless the row's item is the last one of the list passed as the
/// parameter (a ListView, a CollectionView, a bindable-layout host or the items themselves).
/// </summary>
public class ListViewSeparatorVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null item never shows a separator.
        if (value == null)
        {
            return false;
        }

        var items = parameter switch
        {
            ListView listView => listView.ItemsSource,
            ItemsView itemsView => itemsView.ItemsSource,
            BindableObject layout => BindableLayout.GetItemsSource(layout),
            IEnumerable enumerable => enumerable,
            _ => null
        };

        var lastItem = items?.Cast<object>().LastOrDefault();

        // Comparison is by reference, so only the last item hides its separator.
        return !ReferenceEquals(lastItem, value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
