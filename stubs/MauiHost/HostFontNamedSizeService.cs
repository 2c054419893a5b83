// Stands in for the Windows platform's named font sizes: XAML's FontSize="Medium" (and Micro,
// Small, Large…) asks MAUI's dependency service for an IFontNamedSizeService, which each platform
// gives. The sizes are those of the Windows type ramp, whose control text is 14.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace MauiHost
{
    /// <summary>
    /// The named font sizes of a Windows desktop.
    /// </summary>
    sealed class HostFontNamedSizeService : IFontNamedSizeService
    {
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 11;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return useOldSizes ? 14 : 17;
                case NamedSize.Large:
                    return 24;
                case NamedSize.Body:
                    return 14;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Header:
                    return 46;
                case NamedSize.Subtitle:
                    return 20;
                case NamedSize.Title:
                    return 24;
                default:
                    return 14;
            }
        }
    }
}
