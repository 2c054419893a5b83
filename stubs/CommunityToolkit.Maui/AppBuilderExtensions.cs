// Stand-in for CommunityToolkit.Maui (not served by any registry here), written from its callers:
// MauiProgram calls UseMauiCommunityToolkit() on the app builder, and the XAML names the toolkit
// by its xmlns. The stand-in's views are plain MAUI views, so there are no handlers to register.
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]

namespace CommunityToolkit.Maui
{
    /// <summary>
    /// App builder set-up for the toolkit.
    /// </summary>
    public static class AppBuilderExtensions
    {
        /// <summary>
        /// Sets up the app builder for the toolkit; returns the same builder.
        /// </summary>
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder)
        {
            return builder;
        }
    }
}
