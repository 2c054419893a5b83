/*
 * Picks the tab bar item colour from the application resources: the selected colour when the bound
 * value is true.
 */
using System.Globalization;

namespace HOBOconnect.Pages.MasterDetail;

public class SelectedToColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Value must be a boxed bool; null or another type throws on the cast.
        if (!(bool)value)
        {
            return Application.Current.Resources["TabBarItemColor"];
        }

        return Application.Current.Resources["TabBarSelectedItemColor"];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
