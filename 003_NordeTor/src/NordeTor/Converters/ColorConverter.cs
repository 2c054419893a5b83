/*
 * Extension helpers: one turns a MAUI Color into an OxyPlot color, mapping null to black, and the
 * other runs an action on each element of a sequence.
 */
using Microsoft.Maui.Graphics;
using OxyPlot;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System;

namespace NordeTor.UI.Converters;

public static class ColorConverter
{
    public static OxyColor ToOxyColor(this Color mauiColor)
    {
        if (mauiColor != null)
        {
            // Each 0–1 channel is scaled to 0–255 and the byte cast truncates, so 0.5 gives 127;
            // alpha is dropped.
            return OxyColor.FromRgb(
                    (byte)(mauiColor.Red * 255),   // Convert Red channel
                    (byte)(mauiColor.Green * 255), // Convert Green channel
                    (byte)(mauiColor.Blue * 255)   // Convert Blue channel
                );
        }
        else
        {
            return OxyColors.Black;
        }
    }

    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var element in source)
            action(element);
    }
}
