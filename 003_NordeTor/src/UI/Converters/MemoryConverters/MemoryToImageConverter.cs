/*
 * Maps a boxed double to one of eight icon-font glyph strings for a binding: two negative
 * sentinels get their own glyphs, and other values fall into 20-wide bands starting at 10.
 * ConvertBack does not reverse the mapping and always returns 0.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters.MemoryConverters;

internal class MemoryToImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var convertedValue = "";
        var additionalParameter = value;

        // Unboxing needs the boxed value to be exactly a double, so a boxed int or float throws
        // InvalidCastException, and so does null.
        double remainingMemInBytes = (double)additionalParameter;
        // -2 and -1 are sentinel values checked before the ranges. Any other negative number, such
        // as -5, matches no range and falls through to the final else.
        if (remainingMemInBytes == -2)
        {
            convertedValue = "\ue027";
        }
        else if (remainingMemInBytes == -1)
        {
            convertedValue = "\ue026";
        }
        else if (remainingMemInBytes >= 0 && remainingMemInBytes < 10)
        {
            // The bands are half-open, so 10 belongs to the next branch. For example, 45 fails the
            // first two range tests and gets the [30, 50) glyph.
            convertedValue = "\ue020";
        }
        else if (remainingMemInBytes >= 10 && remainingMemInBytes < 30)
        {
            convertedValue = "\ue021";
        }
        else if (remainingMemInBytes >= 30 && remainingMemInBytes < 50)
        {
            convertedValue = "\ue022";
        }
        else if (remainingMemInBytes >= 50 && remainingMemInBytes < 70)
        {
            convertedValue = "\ue023";
        }
        else if (remainingMemInBytes >= 70 && remainingMemInBytes < 90)
        {
            convertedValue = "\ue024";
        }
        else
        {
            // Reached for 90 and above, for negatives other than the two sentinels, and for NaN,
            // because every comparison with NaN is false.
            convertedValue = "\ue025";
        }
        return convertedValue;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return 0;
    }
}
