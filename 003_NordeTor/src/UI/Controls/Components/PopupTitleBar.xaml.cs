/*
 * A reusable title bar for popups, with a title, an optional description and a left and right
 * button. Each button is configured through its own bindable properties: width, glyph text, glyph
 * font size, visibility, enabled flag and command. The Text and Description setters write straight
 * into the named labels and also store the value. A change to Description re-arranges the title
 * through UpdateView. Tapping the left button runs its command when that command can execute, and
 * InitializeComponent must run before Text or Description is assigned because both setters touch
 * the labels.
 */
using Microsoft.Maui.Controls.Shapes;
using System.Windows.Input;

namespace NordeTor.UI.Controls.Components;

public partial class PopupTitleBar : ContentView
{
    #region BINDABLE PROPIERTIES

    /// <summary>
    /// Both button widths default to 40 device-independent units, and each side is configured
    /// through its own separate set of properties.
    /// </summary>
    public static readonly BindableProperty LeftButtonWidthProperty = BindableProperty.Create(nameof(LeftButtonWidth), typeof(double), typeof(PopupTitleBar), 40.0);
    public double LeftButtonWidth
    {
        get => (double)GetValue(LeftButtonWidthProperty);
        set => SetValue(LeftButtonWidthProperty, value);
    }
    public static readonly BindableProperty RightButtonWidthProperty = BindableProperty.Create(nameof(RightButtonWidth), typeof(double), typeof(PopupTitleBar), 40.0);
    public double RightButtonWidth
    {
        get => (double)GetValue(RightButtonWidthProperty);
        set => SetValue(RightButtonWidthProperty, value);
    }

    public static readonly BindableProperty LeftButtonCommandProperty = BindableProperty.Create(nameof(LeftButtonCommand), typeof(ICommand), typeof(PopupTitleBar), null);
    public ICommand LeftButtonCommand
    {
        get => (ICommand)GetValue(LeftButtonCommandProperty);
        set => SetValue(LeftButtonCommandProperty, value);
    }
    public static readonly BindableProperty RightButtonCommandProperty = BindableProperty.Create(nameof(RightButtonCommand), typeof(ICommand), typeof(PopupTitleBar), null);
    public ICommand RightButtonCommand
    {
        get => (ICommand)GetValue(RightButtonCommandProperty);
        set => SetValue(RightButtonCommandProperty, value);
    }
    /// <summary>
    /// Both buttons start hidden (false) but enabled (true), so a consumer only has to set the
    /// visibility flag to show a usable button.
    /// </summary>
    public static readonly BindableProperty IsLeftButtonVisibleProperty = BindableProperty.Create(nameof(IsLeftButtonVisible), typeof(bool), typeof(PopupTitleBar), false);
    public bool IsLeftButtonVisible
    {
        get => (bool)GetValue(IsLeftButtonVisibleProperty);
        set => SetValue(IsLeftButtonVisibleProperty, value);
    }
    public static readonly BindableProperty IsRightButtonVisibleProperty = BindableProperty.Create(nameof(IsRightButtonVisible), typeof(bool), typeof(PopupTitleBar), false);
    public bool IsRightButtonVisible
    {
        get => (bool)GetValue(IsRightButtonVisibleProperty);
        set => SetValue(IsRightButtonVisibleProperty, value);
    }
    public static readonly BindableProperty LeftButtonImageFontSizeProperty = BindableProperty.Create(nameof(LeftButtonImageFontSize), typeof(double), typeof(PopupTitleBar), 20.0);
    public double LeftButtonImageFontSize
    {
        get => (double)GetValue(LeftButtonImageFontSizeProperty);
        set => SetValue(LeftButtonImageFontSizeProperty, value);
    }
    public static readonly BindableProperty RightButtonImageFontSizeProperty = BindableProperty.Create(nameof(RightButtonImageFontSize), typeof(double), typeof(PopupTitleBar), 20.0);
    public double RightButtonImageFontSize
    {
        get => (double)GetValue(RightButtonImageFontSizeProperty);
        set => SetValue(RightButtonImageFontSizeProperty, value);
    }
    /// <summary>
    /// Glyph strings default to empty here, but the constructor replaces both with its own glyphs,
    /// so a bar shows those unless a caller sets others.
    /// </summary>
    public static readonly BindableProperty LeftButtonImageProperty = BindableProperty.Create(nameof(LeftButtonImage), typeof(string), typeof(PopupTitleBar), string.Empty);
    public string LeftButtonImage
    {
        get => (string)GetValue(LeftButtonImageProperty);
        set => SetValue(LeftButtonImageProperty, value);
    }
    public static readonly BindableProperty RightButtonImageProperty = BindableProperty.Create(nameof(RightButtonImage), typeof(string), typeof(PopupTitleBar), string.Empty);
    public string RightButtonImage
    {
        get => (string)GetValue(RightButtonImageProperty);
        set => SetValue(RightButtonImageProperty, value);
    }
    /// <summary>
    /// Only Description has a change callback, and it fires only when the new value differs from
    /// the stored one, so assigning the same text twice does not re-run UpdateView.
    /// </summary>
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(PopupTitleBar), string.Empty,propertyChanged: DescriptionChanged);
    public static readonly BindableProperty IsLeftButtonEnabledProperty = BindableProperty.Create(nameof(IsLeftButtonEnabled), typeof(bool), typeof(PopupTitleBar), true);
    public bool IsLeftButtonEnabled
    {
        get => (bool)GetValue(IsLeftButtonEnabledProperty);
        set => SetValue(IsLeftButtonEnabledProperty, value);
    }
    public static readonly BindableProperty IsRightButtonEnabledProperty = BindableProperty.Create(nameof(IsRightButtonEnabled), typeof(bool), typeof(PopupTitleBar), true);
    public bool IsRightButtonEnabled
    {
        get => (bool)GetValue(IsRightButtonEnabledProperty);
        set => SetValue(IsRightButtonEnabledProperty, value);
    }

    /// <summary>
    /// BindableProperty requires this static callback; the as-cast with a null-conditional call
    /// ignores any bindable that is not a PopupTitleBar.
    /// </summary>
    private static void DescriptionChanged(BindableObject bindable, object oldValue, object newValue)
    {
        PopupTitleBar? control = bindable as PopupTitleBar;
        control?.UpdateView();
    }

    /// <summary>
    /// Switches between a one-line and a two-line layout. With a null or empty description, the
    /// title is centered vertically on its own. Otherwise the title is pushed to the bottom of its
    /// slot so it sits directly above the visible description label.
    /// </summary>
    private void UpdateView()
    {
        if (string.IsNullOrEmpty(Description))
        {
            labelDescription.IsVisible = false;
            labelTitle.VerticalTextAlignment = TextAlignment.Center;
            labelTitle.VerticalOptions = LayoutOptions.CenterAndExpand;
            // Requests a new layout pass so the space freed by hiding the description is
            // reclaimed.
            InvalidateLayout();
        }
        else
        {
            labelTitle.VerticalTextAlignment = TextAlignment.End;
            labelTitle.VerticalOptions = LayoutOptions.EndAndExpand;
            labelDescription.IsVisible = true;
        }
    }
    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set
        {
            // The label is written before the value is stored, so its text is set even when the
            // stored value is unchanged and no change callback fires.
            labelDescription.Text = value;
            SetValue(DescriptionProperty, value);
        }
    }
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(PopupTitleBar), string.Empty);
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set
        {
            // Copies the value straight into the title label because TextProperty has no change
            // callback, which requires labelTitle to exist already.
            labelTitle.Text = value;
            SetValue(TextProperty, value);
        }
    }
    #endregion

    #region EVENTS METHODS
    public void LeftButtonTapped(object sender, EventArgs e)
    {
        // Comparing to true also covers a null command: the null-conditional yields null, which is
        // not true, so nothing runs. The command always receives a null parameter.
        if (LeftButtonCommand?.CanExecute(null) == true)
        {
            LeftButtonCommand.Execute(null);
        }
    }
    #endregion
    public PopupTitleBar()
    {
        // These setters only call SetValue and touch no named element, so they can run before
        // InitializeComponent creates the labels, unlike the Text and Description setters.
        LeftButtonImage = "\uE032";
        RightButtonImage = "\uE039";
        InitializeComponent();
    }

    /// <summary>
    /// Only defers to the base class; any setup added here would run on every binding-context
    /// change.
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();
    }
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
    }
}
