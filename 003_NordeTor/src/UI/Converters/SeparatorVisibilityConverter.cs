/*
 * Decides whether a list row shows a separator: true for every item except the last one in its
 * source. The parameter is either an SfListView, whose ItemsSource is read, or another bindable
 * object, whose bindable-layout items source is read. Anything else gives false.
 */
using Microsoft.Maui.Controls;

using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Converters;

public class SeparatorVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (parameter is SfListView listView)
        {
            // The source must be an IEnumerable<object>. A null source makes the comparison false,
            // so the separator shows.
            var lastItemObj = (IEnumerable<object>)listView.ItemsSource;
            if (value == null)
            {
                return false;
            }
            // Object == is reference equality, so only the same instance as the final element
            // counts as last.
            var isIsLastItem = (lastItemObj?.Last()) == value;

            return !isIsLastItem;
        }
        else if (parameter is BindableObject grid)
        {
            var lastItemObj = (IEnumerable<object>)BindableLayout.GetItemsSource(grid);
            if (value == null)
            {
                return false;
            }
            var isIsLastItem = (lastItemObj?.Last()) == value;

            return !isIsLastItem;
        }

        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Converting back returns whether the value is non-null.
        return value != null;
    }
}
