// Stand-in for Syncfusion.Maui.Core (not served by any registry here), written from its callers:
// LoggingModeConfigView sets SfDropdownEntry.PlaceholderProperty on a combo box, and
// SensorDataViewer saves its chart as a PNG through GetStreamAsync(ImageFileFormat.Png).
namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// The entry part of the drop-down controls; the combo boxes derive from it.
    /// </summary>
    public class SfDropdownEntry : ContentView
    {
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SfDropdownEntry), string.Empty);

        /// <summary>
        /// The text shown while nothing is entered or selected.
        /// </summary>
        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }
    }

    /// <summary>
    /// Image formats that a view can be saved as.
    /// </summary>
    public enum ImageFileFormat
    {
        Png,
    }
}
