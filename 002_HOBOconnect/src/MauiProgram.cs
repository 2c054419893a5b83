using Microsoft.Extensions.Hosting;
using Syncfusion.Maui.Toolkit.Hosting;
using Microsoft.Maui.LifecycleEvents;
#if WINDOWS
using Microsoft.UI.Windowing;
#endif
using PubSub;
using Sentry.Maui;
#if WINDOWS
using WinRT.Interop;
#endif
using NordeTor.BL.Messages;
using NordeTor.UI.Constants;
using NordeTor.UI;
using System.IO;
using Microsoft.Maui.Handlers;
using NordeTor.UI.Effects;
using Syncfusion.Licensing;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui;
using NordeTor.BL.Helpers;
namespace HOBOconnect
{
    public static class MauiProgram
    {
#if WINDOWS
        public static Microsoft.Maui.MauiWinUIWindow window;
        private static void Window_Activated(object sender, Microsoft.UI.Xaml.WindowActivatedEventArgs args)
        {
            AppConstants.is_window_active = args.WindowActivationState != Microsoft.UI.Xaml.WindowActivationState.Deactivated;
        }
#endif
        internal static string GetEnvironmentName()
        {
        #if ENV_QA
            return "qa";
        #else
            return "production";
        #endif
        }
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder
                .UseMauiApp<App>()
                .UseSentry(options =>
                {
                    options.Dsn = "https://examplePublicKey@o0.ingest.sentry.io/0";
 
                    // Performance Monitoring
                    options.TracesSampleRate = 0.2;
 
                    // Additional useful settings
                    options.MaxBreadcrumbs = 50;
                    options.SendDefaultPii = false;
                    options.SetBeforeSend((sentryEvent) =>
                    {
                        // Add custom metadata to all events
                        sentryEvent.SetTag("platform", DeviceInfo.Platform.ToString());
                        sentryEvent.SetTag("os_version", DeviceInfo.VersionString);
                        sentryEvent.SetTag("app_version", AppInfo.VersionString);
                        sentryEvent.SetTag("build_number", AppInfo.BuildString);
                        sentryEvent.SetTag("device_model", DeviceInfo.Model);
                        return sentryEvent;
                    });
                    options.Environment = GetEnvironmentName();
                })
                .ConfigureFonts(fonts =>
                {
                    fonts.AddFont("onset.ttf", "OnsetFont");
                    fonts.AddFont("digitalregular.ttf", "OnsetDigital");
                    fonts.AddFont("fontawesomesolid.otf", "fontawesome");
                })
            .ConfigureEffects(effects =>
            {
#if WINDOWS
                effects.Add<LongPressEffect, LongPressPlatformEffect>();
#endif
            }).ConfigureSyncfusionToolkit()
            .ConfigureLifecycleEvents(events => {
#if WINDOWS
                events.AddWindows(windows =>
                {
                    windows.OnWindowCreated(_window =>
                    {
                        var appPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                        var folderPath = Path.Combine(appPath, "User Name\\", "com.veltetec.HOBOconnect");
                        if (Directory.Exists(folderPath))
                        {
                            Directory.Delete(folderPath, true);
                        }
                        window = _window as Microsoft.Maui.MauiWinUIWindow;
                        window.Activated += Window_Activated;
                        AppConstants.window = window;
                    });
                    windows.OnResumed((window) =>
                    {
                        ApplicationLogger._LogInfo("OnResume method called on Windows", "CreateMauiApp");
                        GalraLio.AppMessenger.Publish<OnResumeMessage>(null);
                    });
                });
#endif
            });
#if !WINDOWS
            // The host's WebView handler (stubs/MauiHost) in place of the platform's
            builder.ConfigureMauiHandlers(handlers => handlers.AddHandler<WebView, MauiHost.HostWebViewHandler>());
#endif
            SearchBarHandler.Mapper.AppendToMapping(nameof(SearchBar.BackgroundColor), (h, v) =>
            {
#if WINDOWS
                h.PlatformView.QueryIcon.Height = 0;
                h.PlatformView.BorderThickness = new Microsoft.UI.Xaml.Thickness(0);
#endif
            });
            return builder.Build();
        }
    }
}
