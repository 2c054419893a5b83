using System.Globalization;

using OxyPlot.Axes;

namespace NordeTor.UI.Converters;

/// <summary>
/// Turns a chart X value (an OxyPlot date-time axis value) back into the DateTime it stands for.
/// </summary>
public class DoubleToDatetimeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Anything that is not a number is shown as it came.
        if (value is double x)
        {
            return DateTimeAxis.ToDateTime(x);
        }

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is DateTime dateTime)
        {
            return DateTimeAxis.ToDouble(dateTime);
        }

        return value;
    }
}
