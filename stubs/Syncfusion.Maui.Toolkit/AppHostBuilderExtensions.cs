// Stand-in for Syncfusion.Maui.Toolkit (not served by any registry here), written from its caller:
// MauiProgram calls ConfigureSyncfusionToolkit() on the app builder. The stand-in controls are
// plain MAUI views built from MAUI's own controls, so there are no handlers to register. The
// Syncfusion xmlns that the XAML uses is declared here too, naming the assembly that holds the
// control, so that XAML loaded at run time finds it once the app builder has loaded this assembly.
[assembly: XmlnsDefinition("http://schemas.syncfusion.com/maui", "Syncfusion.Maui.ProgressBar", AssemblyName = "Syncfusion.Maui.ProgressBar")]

namespace Syncfusion.Maui.Toolkit.Hosting
{
    /// <summary>
    /// App builder set-up for the Syncfusion controls.
    /// </summary>
    public static class AppHostBuilderExtensions
    {
        /// <summary>
        /// Sets up the app builder for the controls; returns the same builder.
        /// </summary>
        public static MauiAppBuilder ConfigureSyncfusionToolkit(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}
