using System.Runtime.InteropServices;
using HOBOconnect.UWP.Helpers;
using LorraVex;
using MauiHost;
using Microsoft.Maui.Dispatching;
using NordeTor.BL.Helpers;

namespace HOBOconnect
{
    /// <summary>
    /// The start on this machine: the counterpart of the Windows head (src/WinUI/App.xaml.cs).
    /// The host stand-in takes the place of the Windows platform, the devices are the mock ones,
    /// and the window and its pages live as MAUI objects without a renderer.
    /// </summary>
    public static class Program
    {
        private static readonly Lazy<Task<Window>> _start = new(() => HostPlatform.Dispatcher.DispatchAsync(Start));

        public static void Main(string[] args)
        {
            HostPlatform.Install();

            // Register any uncaught exceptions
            RegisterUnhandledExceptions();

            using var stopped = new ManualResetEventSlim();
            using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, context => { context.Cancel = true; stopped.Set(); });
            using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context => { context.Cancel = true; stopped.Set(); });

            var window = StartAsync().GetAwaiter().GetResult();

            // Runs until stopped; the app lives on the host's UI thread meanwhile.
            stopped.Wait();

            HostPlatform.Dispatcher.DispatchAsync(() =>
            {
                ApplicationLogger._LogInfo("Application stopping", "Main");
                ((IWindow)window).Destroying();
                NorsaFen.Current.CloseAndFlushLog();
            }).GetAwaiter().GetResult();

            HostPlatform.Dispatcher.Shutdown();
        }

        /// <summary>
        /// Installs the host and starts the app on its UI thread, once per process; later calls get
        /// the same window. The splash page is shown at once and hands over to DesktopMainPage two
        /// seconds later.
        /// </summary>
        public static Task<Window> StartAsync()
        {
            HostPlatform.Install();
            return _start.Value;
        }

        /// <summary>
        /// The Windows head's launch, in its order: the containers are bootstrapped before the
        /// App constructor reads them, then MAUI builds the app, which creates its window.
        /// </summary>
        private static Window Start()
        {
            // Devices come from the mock library on this host; the flag is read while the SDK
            // registers its services, so it is set before the bootstrap.
            NorsaFen.UseMockBleImplementation = true;

            // SDK container, then the app container
            UwpBootstrapper.Init();

            var mauiApp = MauiProgram.CreateMauiApp();

            // Resolving the application runs the App constructor, which sets the splash page.
            var application = mauiApp.Services.GetRequiredService<IApplication>();
            var mauiContext = new MauiContext(mauiApp.Services);
            var window = (Window)application.CreateWindow(new ActivationState(mauiContext));
            HostPlatform.Show(window, mauiContext);

            ((IWindow)window).Created();
            ((IWindow)window).Activated();

            return window;
        }

        /// <summary>
        /// Three hooks cover three sources: AppDomain-level crashes, faulted tasks that nobody awaited,
        /// and exceptions on the host's UI thread.
        /// </summary>
        private static void RegisterUnhandledExceptions()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            HostPlatform.Dispatcher.UnhandledException += AppUnhandledException;
        }

        /// <summary>
        /// This handler only logs and does not call SetObserved.
        /// </summary>
        private static void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs args)
        {
            ApplicationLogger._LogInfo("TaskScheduler Unhandled Exception => " + args.Exception.Message + " " + args.Exception.ToString(), "TaskScheduler_UnobservedTaskException");

            ApplicationLogger._LogError(args.Exception.Message, args.Exception.ToString(), "TaskScheduler_UnobservedTaskException");
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs args)
        {
            // Ignore if there is no any exception object
            if (!(args?.ExceptionObject is Exception exceptionObj)) return;

            ApplicationLogger._LogInfo($"Application Unhandled Exception => {exceptionObj.Message} {exceptionObj.ToString()}", "CurrentDomainUnhandledException");
            ApplicationLogger._LogError(exceptionObj.Message, exceptionObj.ToString(), "CurrentDomainUnhandledException");

            // The session log is flushed because the process may be terminating after this event.
            NorsaFen.Current.CloseAndFlushLog();
        }

        /// <summary>
        /// Handled stays false, so the exception still terminates the app after it is logged and
        /// the log is flushed.
        /// </summary>
        private static void AppUnhandledException(object sender, HostUnhandledExceptionEventArgs e)
        {
            ApplicationLogger._LogInfo("App Unhandled Exception => " + e.Exception.Message + " " + e.Exception.ToString(), "AppUnhandledException");

            ApplicationLogger._LogError(e.Exception.Message, e.Exception.ToString(), "AppUnhandledException");
            ApplicationLogger._LogError(e.Exception.Message, e.Exception.StackTrace, "AppUnhandledException");
            e.Handled = false;

            NorsaFen.Current.CloseAndFlushLog();

            System.Diagnostics.Trace.WriteLine(e.Exception);
        }
    }
}
