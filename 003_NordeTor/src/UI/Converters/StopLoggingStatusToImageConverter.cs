/*
 * Picks an icon-font glyph for a logger's logging state. Only WaitingForStop gets a distinct
 * glyph, and every other state, whether listed or not, gets the same default glyph.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using LorraVex.Devices.Connection;

namespace NordeTor.UI.Converters
{
    public class StopLoggingStatusToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed LoggerLoggingState. Null throws on unboxing.
            var state = (LoggerLoggingState)value;
            // This default is also what the Stopped, NotLogging and Logging branches assign, so
            // those branches do not change the result.
            var convertedValue = "\ue065";
            if (state == LoggerLoggingState.WaitingForStop)
            {
                convertedValue = "\ue02d";
            }
            else if (state == LoggerLoggingState.Stopped)
            {
                convertedValue = "\ue065";
            }
            else if (state == LoggerLoggingState.NotLogging || state == LoggerLoggingState.Logging)
            {
                convertedValue = "\ue065";
            }
            return convertedValue;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // ConvertBack does not reverse the mapping and always returns 0.
            return 0;
        }
    }
}
