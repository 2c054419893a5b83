/*
 * Formats the Y value of an OxyPlot tracker hit for display. It uses the Y axis's label formatter
 * when one is set and a three-decimal number otherwise. Any other input gives null.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using OxyPlot;

namespace NordeTor.UI.Converters;

public class TrackerDataToValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is TrackerHitResult result)
        {
            // With no formatter, the value is formatted with the current culture. For example, 2.5
            // gives "2.500".
            if (result.YAxis.LabelFormatter == null)
            {
                return result.DataPoint.Y.ToString("F3");
            }
            else
            {
                return result.YAxis.LabelFormatter(result.DataPoint.Y);
            }
        }
        // Null is also returned for a null value, because the type pattern does not match null.
        return null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
