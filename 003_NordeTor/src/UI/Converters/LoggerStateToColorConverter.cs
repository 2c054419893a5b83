/*
 * Maps a logger's state to a background colour for display.
 */
using System.Globalization;

using Microsoft.Maui.Graphics;

using LorraVex.Devices.States;

namespace NordeTor.UI.Converters
{
    internal class LoggerStateToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = Colors.White;
            // The value must be a LoggerState. Only ALARMED and Armed are tinted, and every other
            // state shows white.
            switch ((LoggerState)value)
            {
                case LoggerState.ALARMED:
                    // The first two hex digits are alpha. 4D is 77 of 255, about 30% opacity, so
                    // both tints are mostly see-through.
                    color = Color.FromArgb("4Da9323f");
                    break;
                case LoggerState.Armed:
                    color = Color.FromArgb("4Dffa500");
                    break;
                default:
                    color = Colors.White;
                    break;
            }
            return color;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back returns 0 for any input.
            return 0;
        }
    }
}
