/*
 * Formats a whole number of seconds as localized text with hour, minute and second parts. Leading
 * hour and minute parts are left out when they are zero.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Converters
{
    public class SecondsToFormattedTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be an int. Whole days are folded into the hour count:
            // 90061 s shows "25 hours 1 minute 1 second".
            TimeSpan time = TimeSpan.FromSeconds((int)value);
            var sb = new StringBuilder();

            // A count above 1 takes the plural label, while 0 or 1 takes the singular one.
            var stringHours = $"{(int)time.TotalHours} " +
              $"{((int)time.TotalHours > 1 ? AppResources.LabelHours : AppResources.LabelHour)} ";

            var stringMinutes = $"{time.Minutes} " +
                $"{(time.Minutes > 1 ? AppResources.LabelMinutes : AppResources.LabelMinute)} ";

            var stringSeconds = $"{time.Seconds} " +
                $"{(time.Seconds > 1 ? AppResources.LabelSeconds : AppResources.LabelSecond)} ";


            sb.Append((int)time.TotalHours == 0 ? "" : stringHours);
            // Minutes are dropped only when hours are zero too. For example, 3600 s keeps a zero
            // minute part and a zero second part after the hour.
            sb.Append(((int)time.TotalHours == 0 && time.Minutes == 0) ? "" : stringMinutes);
            // For any non-negative input the seconds part is kept, even when it is zero. For
            // example, 65 s gives a one-minute part followed by a five-second part.
            sb.Append(time.Seconds == -1 ? "" : stringSeconds);

            // Every part ends with a space, so a non-empty result has a trailing space.
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
