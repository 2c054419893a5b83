/*
 * Picks a theme colour for a cloud result. The resource GreenColor is used when the bound value is
 * null, and OrangeColor for any non-null result.
 */
using LorraVex.Cloud;
using System.Globalization;

namespace NordeTor.UI.Converters
{
    public class AuthStatusToColourConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be null or a CloudResult, because any other type fails at this cast.
            var settingsRowModel = (CloudResult) value;
            var dict = Application.Current.Resources;

            if (value == null)
                        return dict["GreenColor"];

            return dict["OrangeColor"];
        }

        

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
