using System;
using HOBOconnect.UWP.Helpers;
using LightInject;
using Microsoft.Maui.Platform;
using Microsoft.Windows.AppLifecycle;
using NordeTor.UI.Interfaces;
using NordeTor.UI.Utilities;

// To learn more about WinUI, the WinUI project structure,
// and more about our project templates, see: http://aka.ms/winui-project-info.

namespace HOBOconnect.WinUI;

/// <summary>
/// Provides application-specific behavior to supplement the default Application class.
/// </summary>
public partial class App : MauiWinUIApplication
{
	/// <summary>
	/// Initializes the singleton application object.  This is the first line of authored code
	/// executed, and as such is the logical equivalent of main() or WinMain().
	/// </summary>
	public App()
	{


        #region SingleInstance


        // Every process asks for the same key; the first one to register becomes the main instance
        // and any later process finds it.
        var instance = AppInstance.FindOrRegisterForKey("SingleInstanceApp");

        // A second launch must not build any UI or subscribe to anything, so this check runs
        // before InitializeComponent.
        if (!instance.IsCurrent){
            // Redirect the activation (and args) to the "main" instance, and exit.
            var activatedEventArgs = AppInstance.GetCurrent().GetActivatedEventArgs();
            // This blocks until the redirect finishes, so the activation arguments reach the main
            // instance before this process is killed.
            instance.RedirectActivationToAsync(activatedEventArgs).AsTask().GetAwaiter().GetResult();
            // Kill ends the process at once, without the normal shutdown path or exception
            // handlers, so nothing after this point may be relied on in a second instance.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
            return;
        }

        #endregion

        // Themes can change at runtime through the messenger; each change reapplies the theme and
        // title bar colours.
        this.InitializeComponent();

        // Subscribing theme changed event
        NordeTor.BL.Helpers.GalraLio.AppMessenger.Subscribe<NordeTor.BL.Messages.ThemeChangedMessage>((message) =>
        {
            SetApplicationTheme(message.NewTheme);
        });

		#region Mapper Changes
		// Flyout pages render as a NavigationView; the pane width comes from WidthRequest and
		// falls back to 70 when the handler yields no FlyoutPage.
		Microsoft.Maui.Handlers.FlyoutViewHandler.Mapper.AppendToMapping("flyout", (handler, view) =>
		{
			if (view is Microsoft.Maui.Controls.FlyoutPage)
			{
				(handler.PlatformView as Microsoft.UI.Xaml.Controls.NavigationView).OpenPaneLength = ((handler as Microsoft.Maui.Controls.FlyoutPage)?.WidthRequest ?? 70.0);
				(handler.PlatformView as Microsoft.UI.Xaml.Controls.NavigationView).IsTitleBarAutoPaddingEnabled = false;
			}
		});

		// Removes the default WinUI border and rounded corners from search boxes.
		Microsoft.Maui.Handlers.SearchBarHandler.Mapper.AppendToMapping("entry", (handler, view) =>
		{
			if (view is Microsoft.Maui.Controls.SearchBar)
			{
				handler.PlatformView.BorderThickness = new(0);
				handler.PlatformView.CornerRadius = new(0);
			}
		});

		// Runs whenever the window is mapped; it activates the native window and sets its size to
		// 1050 x 650.
		Microsoft.Maui.Handlers.WindowHandler.Mapper.AppendToMapping("IWindow", (handler, view) =>
		{
			_ = handler.VirtualView;

			var nativeWindow = handler.PlatformView;
			nativeWindow.Activate();
			var windowHandle = WinRT.Interop.WindowNative.GetWindowHandle(nativeWindow);


			Microsoft.UI.WindowId id = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(windowHandle);

			Microsoft.UI.Windowing.AppWindow appWindow = Microsoft.UI.Windowing.AppWindow.GetFromWindowId(id);

			appWindow.Resize(new (1050, 650));
		});

		// The negative right margin pulls in the extra width that the native checkbox reserves
		// next to its box.
		Microsoft.Maui.Handlers.CheckBoxHandler.Mapper.AppendToMapping("checkoxb", (handler, view) =>
		{
			if (view is Microsoft.Maui.Controls.CheckBox){
				handler.PlatformView.Margin = new Microsoft.UI.Xaml.Thickness(0, 0, -90, 0);
			}
		});
		#endregion
		// Register any uncaught exceptions
		RegisterUnhandledExceptions();
    }


	protected override Microsoft.Maui.Hosting.MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();

	/// <summary>
	/// The window exists only after base.OnLaunched, so the saved theme can be applied only here
	/// and not in the constructor.
	/// </summary>
	protected override void OnLaunched(Microsoft.UI.Xaml.LaunchActivatedEventArgs args)
	{
		base.OnLaunched(args);

		// set the theme once app launch
		SetApplicationTheme(NordeTor.UI.Utilities.Preferences.CurrentTheme);
    }


	private Microsoft.UI.Xaml.FrameworkElement? interactionRegisteredElement;

	private void OnNavigationFailed(object sender, Microsoft.UI.Xaml.Navigation.NavigationFailedEventArgs e)
	{
		throw new Exception($"Failed to load Page {e.SourcePageType.FullName}");
	}

	/// <summary>
	/// Any theme other than Dark falls back to Light.
	/// </summary>
	private void SetApplicationTheme(NordeTor.BL.Messages.Theme theme)
	{
		Microsoft.UI.Xaml.ElementTheme uwpTheme = theme == NordeTor.BL.Messages.Theme.Dark ? Microsoft.UI.Xaml.ElementTheme.Dark : Microsoft.UI.Xaml.ElementTheme.Light;

		// The title bar is styled before the root element's theme changes, taking PrimaryColor
		// from the current application resources.
		SetTitleBarStyle();

		// Set the requested theme for all the elements under the window 
		if (MauiProgram.window.Content is Microsoft.UI.Xaml.FrameworkElement rootElement)
		{
			// Interaction handlers are attached only once per root element, however often the
			// theme changes.
			rootElement.RequestedTheme = uwpTheme;

			// We should also register any touch/mouse events to bring back toast messages.
			if (!ReferenceEquals(interactionRegisteredElement, rootElement))
			{
				interactionRegisteredElement = rootElement;
				RegisterAppInteractionEvent(rootElement);
			}
		}
	}

	/// <summary>
	/// We will have to change UWP title bar color based on the theme we set.
	/// </summary>
	private void SetTitleBarStyle()
	{
		// PrimaryColor must be present in the application resources or the indexer throws; when it
		// resolves to null, the title bar colours are cleared.
		var primaryColor = (Microsoft.Maui.Graphics.Color)Microsoft.Maui.Controls.Application.Current.Resources["PrimaryColor"];
		Windows.UI.Color? colorForTheme = primaryColor?.ToWindowsColor();

		var windowHandle = WinRT.Interop.WindowNative.GetWindowHandle(MauiProgram.window);
		var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(windowHandle);
		var duWindow = Microsoft.UI.Windowing.AppWindow.GetFromWindowId(windowId);

		duWindow.TitleBar.ButtonForegroundColor = colorForTheme;
		duWindow.TitleBar.ButtonHoverBackgroundColor = colorForTheme;
		duWindow.TitleBar.ButtonHoverForegroundColor = Microsoft.UI.Colors.White;
		duWindow.TitleBar.ButtonBackgroundColor = Microsoft.UI.Colors.Transparent;
		duWindow.TitleBar.ButtonInactiveForegroundColor = colorForTheme;
		duWindow.TitleBar.ButtonInactiveBackgroundColor = Microsoft.UI.Colors.Transparent;

	}

	/// <summary>
	/// Every pointer, wheel and key event on the root element restarts the idle timer.
	/// </summary>
	private void RegisterAppInteractionEvent(Microsoft.UI.Xaml.FrameworkElement frameworkElement)
	{

        frameworkElement.PointerMoved += (s, e) =>
        {
            OnUserInteraction();
        };

        frameworkElement.PointerPressed += (s, e) =>
        {
            OnUserInteraction();
        };

        frameworkElement.PointerReleased += (s, e) =>
        {
            OnUserInteraction();
        };

        frameworkElement.PointerWheelChanged += (s, e) =>
        {
            OnUserInteraction();
        };

        frameworkElement.KeyUp += (s, e) =>
        {
            OnUserInteraction();
        };

        frameworkElement.CharacterReceived += (s, e) =>
        {
            OnUserInteraction();
        };

        //Added for email section pressing "Tab" on email address causes crash
        frameworkElement.KeyDown += OnWindowKeyDownElement;
	}

	/// <summary>
	/// Enter, Tab and Space move focus to the next element. Space is left alone in a FormsTextBox
	/// so it can still type a space.
	/// </summary>
	private void OnWindowKeyDownElement(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs keyRoutedEventArgs)
	{
        if (keyRoutedEventArgs.Key == Windows.System.VirtualKey.Enter || keyRoutedEventArgs.Key == Windows.System.VirtualKey.Tab || keyRoutedEventArgs.Key == Windows.System.VirtualKey.Space)
		{
			var focusedElement = Microsoft.UI.Xaml.Input.FocusManager.GetFocusedElement();
            if (focusedElement != null)
            {
				
                if (!(focusedElement.GetType() == typeof(Microsoft.Maui.Controls.Compatibility.Platform.UWP.FormsTextBox) && keyRoutedEventArgs.Key == Windows.System.VirtualKey.Space))
				{
					var nextFocusedElement = Microsoft.UI.Xaml.Input.FocusManager.FindNextFocusableElement(Microsoft.UI.Xaml.Input.FocusNavigationDirection.Next);
					Microsoft.UI.Xaml.Input.FocusManager.TryMoveFocus(Microsoft.UI.Xaml.Input.FocusNavigationDirection.Next);
					System.Diagnostics.Trace.WriteLine($"Focused Element Type is: {focusedElement.GetType().Name} {nextFocusedElement?.GetType()}");
					NordeTor.BL.Helpers.ApplicationLogger._LogInfo(this, $"Focused Element Type is: {focusedElement.GetType().Name} {nextFocusedElement?.GetType()}","OnWindowKeyDownElement");
				}
			}
        }
        // Every key press restarts the idle timer, including keys that don't move focus.
        OnUserInteraction();
	}

	/// <summary>
	/// The idle service is looked up on every event; when it resolves to null, nothing happens.
	/// </summary>
	private void OnUserInteraction()
	{
		var appIdleObserverService = Bootstrapper.Container.GetInstance<IApplicationIdleObserverService>();
        if (appIdleObserverService != null)
        {
			appIdleObserverService.Restart();
		}
	}

	/// <summary>
	/// Three hooks cover three sources: AppDomain-level crashes, faulted tasks that nobody awaited,
	/// and exceptions on the XAML UI thread.
	/// </summary>
	private void RegisterUnhandledExceptions()
	{
		// Catch any unhandled exception thrown in UI thread 
		AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
		// This will catch all the unhandled exception thrown that are not observed in UWP app.
		System.Threading.Tasks.TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;

		// Catch the any Unhandled exceptions thrown within the app
		UnhandledException += AppUnhandledException;
	}

    /// <summary>
    /// This handler only logs and does not call SetObserved.
    /// </summary>
    private void TaskScheduler_UnobservedTaskException(object? sender, System.Threading.Tasks.UnobservedTaskExceptionEventArgs args)
    {
        NordeTor.BL.Helpers.ApplicationLogger._LogInfo(this, "TaskScheduler Unhandled Exception => " + args.Exception.Message + " " + args.Exception.ToString(),"TaskScheduler_UnobservedTaskException");

		NordeTor.BL.Helpers.ApplicationLogger._LogError(this, args.Exception.Message, args.Exception.ToString(),"TaskScheduler_UnobservedTaskException");
    }
    private void CurrentDomainUnhandledException(object? sender, System.UnhandledExceptionEventArgs args)
	{
		// Ignore if there is no any exception object
		if (!(args?.ExceptionObject is Exception exceptionObj)) return;

        NordeTor.BL.Helpers.ApplicationLogger._LogInfo(this, $"Application Unhandled Exception => {exceptionObj.Message} {exceptionObj.ToString()}", "CurrentDomainUnhandledException");
        NordeTor.BL.Helpers.ApplicationLogger._LogError(this, exceptionObj.Message, exceptionObj.ToString(), "CurrentDomainUnhandledException");

        // The session log is flushed because the process may be terminating after this event.
        LorraVex.NorsaFen.Current.CloseAndFlushLog();
	}

	private void AppUnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
	{
		NordeTor.BL.Helpers.ApplicationLogger._LogInfo(this, "UWP App Unhandled Exception => " + e.Exception.Message + " " + e.Exception.ToString(),"AppUnhandledException");

		NordeTor.BL.Helpers.ApplicationLogger._LogError(this, e.Exception.Message, e.Exception.ToString(), "AppUnhandledException");
		NordeTor.BL.Helpers.ApplicationLogger._LogError(this, e.Exception.Message, e.Exception.StackTrace, "AppUnhandledException");
		// Handled stays false, so the exception still terminates the app after it is logged and
		// the log is flushed.
		e.Handled = false; 

        LorraVex.NorsaFen.Current.CloseAndFlushLog();

        System.Diagnostics.Trace.WriteLine(e.Exception);
    }
}
