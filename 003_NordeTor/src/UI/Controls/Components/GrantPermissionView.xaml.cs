/*
 * Reusable permission-prompt view whose inputs all arrive as bindable properties: prompt text, a
 * grant command, rationale text with a flag that shows it, and a second command. Each CLR property
 * only reads or writes its matching static BindableProperty, so bindings and direct assignment
 * share one stored value.
 */
using System.Windows.Input;

namespace NordeTor.UI.Controls.Components;

public partial class GrantPermissionView : ContentView
{
    public GrantPermissionView()
    {
        // Loads the view's XAML markup; it must run before the bound elements exist.
        InitializeComponent();
    }

    public string GrantPermissionMessage
    {
        get => (string)GetValue(GrantPermissionMessageProperty);
        set => SetValue(GrantPermissionMessageProperty, value);
    }

    public ICommand GrantPermissionCommand
    {
        get => (ICommand)GetValue(GrantPermissionCommandProperty);
        set => SetValue(GrantPermissionCommandProperty, value);
    }

    public bool ShowRationale
    {
        get => (bool)GetValue(ShowRationaleProperty);
        set => SetValue(ShowRationaleProperty, value);
    }

    public string RationaleMessage
    {
        get => (string)GetValue(RationaleMessageProperty);
        set => SetValue(RationaleMessageProperty, value);
    }

    public ICommand OpenPermissionsCommand
    {
        get => (ICommand)GetValue(OpenPermissionsCommandProperty);
        set => SetValue(OpenPermissionsCommandProperty, value);
    }

    /// <summary>
    /// Registered under nameof the CLR property, so the binding name stays in sync if the property
    /// is renamed.
    /// </summary>
    public static BindableProperty GrantPermissionMessageProperty =
        BindableProperty.Create(nameof(GrantPermissionMessage), typeof(string), typeof(GrantPermissionView));

    public static BindableProperty GrantPermissionCommandProperty =
        BindableProperty.Create(nameof(GrantPermissionCommand), typeof(ICommand), typeof(GrantPermissionView));

    /// <summary>
    /// The explicit false default keeps the rationale hidden until set and gives the getter's bool
    /// cast a value to unbox; the other properties default to null.
    /// </summary>
    public static BindableProperty ShowRationaleProperty =
        BindableProperty.Create(nameof(ShowRationale), typeof(bool), typeof(GrantPermissionView), false);

    public static BindableProperty RationaleMessageProperty =
        BindableProperty.Create(nameof(RationaleMessage), typeof(string), typeof(GrantPermissionView));

    public static BindableProperty OpenPermissionsCommandProperty =
        BindableProperty.Create(nameof(OpenPermissionsCommand), typeof(ICommand), typeof(GrantPermissionView));
}
