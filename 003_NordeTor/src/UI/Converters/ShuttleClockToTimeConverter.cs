/*
 * Describes a clock offset in seconds as localized text. Zero uses the matching message. Otherwise
 * the absolute offset is split into hours, minutes and seconds, joined with commas, and placed
 * into an "ahead" or "behind" format depending on the sign.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Maui.Controls;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Converters;

public class ShuttleClockToTimeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        var timeValue = string.Empty;
        if (value != null)
        {
            // The value must be a boxed int. Null is handled by the outer check and returns an
            // empty string.
            var seconds = (int)value;
            if (seconds == 0)
            {
                timeValue = AppResources.ShuttleClockMatches;
            }
            else
            {
                var t = TimeSpan.FromSeconds(seconds);
                var list = new List<string>();
                // Hours come from the floor of the absolute TotalHours, so whole days are folded
                // into hours. For example, 90000 seconds gives "25" hours with zero minutes and
                // zero seconds.
                var hours = Math.Floor(Math.Abs(t.TotalHours));
                // Minutes and Seconds are negative for a negative span, so their absolute values
                // are used. For example, -3725 seconds gives 1 hour, 2 minutes and 5 seconds.
                var minutes = Math.Abs(t.Minutes);
                var absSeconds = Math.Abs(t.Seconds);

                // Parts that are zero are left out. For example, 3605 seconds becomes one hour and
                // 5 seconds, with no minutes part.
                if (hours > 0)
                {
                    // The singular label is used only for exactly 1. Every larger count uses the
                    // plural label.
                    list.Add($"{hours} {(hours > 1 ? AppResources.LabelHours : AppResources.LabelHour)}");
                }
                if (minutes > 0)
                {
                    list.Add($"{minutes} {(minutes > 1 ? AppResources.LabelMinutes : AppResources.LabelMinute)}");
                }
                if (absSeconds > 0)
                {
                    list.Add($"{absSeconds} {(absSeconds > 1 ? AppResources.LabelSeconds : AppResources.LabelSecond)}");
                }

                string close = string.Join(", ", list);
                // The resource format takes the joined parts as {0}. A positive offset chooses the
                // behind format, and a negative one chooses the ahead format.
                timeValue = string.Format(seconds > 0 ? AppResources.ShuttleClockBehind : AppResources.ShuttleClockAhead, close);
            }
            return timeValue;
        }
        return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
