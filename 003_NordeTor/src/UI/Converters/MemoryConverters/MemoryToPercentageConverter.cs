/*
 * Formats a boxed double as a whole-number percentage label, with two sentinel values replaced by
 * localized resource strings. ConvertBack is a no-op that returns 0.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Converters.MemoryConverters;

internal class MemoryToPercentageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        string convertedValue = "";
        // The same unboxing rule applies here: only a boxed double is accepted.
        double remainingMemInBytes = (double)value;

        // These sentinel values match the ones MemoryToImageConverter checks, so the label and the
        // icon agree.
        if (remainingMemInBytes == -1)
        {
            convertedValue = AppResources.LabelMemoryUnknown;
        }
        else if (remainingMemInBytes == -2)
        {
            convertedValue = AppResources.LabelMemoryWrapping;
        }
        else
        {
            // The "0" format rounds to zero decimals using the current culture, not the culture
            // argument. For example, 42.6 becomes "43%".
            convertedValue = string.Format("{0:0}%", remainingMemInBytes);
        }

        return convertedValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return 0;
    }
}
