using System.Globalization;

namespace NordeTor.UI.Converters;

/// <summary>
/// Gives a configuration cell its background from the current theme: BackgroundConfigurationCell
/// while enabled, BackgroundDisableConfigurationCell while not.
/// </summary>
public class EnabledToBackgroundColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var key = value is bool isEnabled && isEnabled
            ? "BackgroundConfigurationCell"
            : "BackgroundDisableConfigurationCell";

        // Without the theme resource the cell stays transparent.
        if (Application.Current != null &&
            Application.Current.Resources.TryGetValue(key, out var color))
        {
            return color;
        }

        return Colors.Transparent;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
