/*
 * Packages a search entry with filter and sort indicators as a reusable view, exposing its text,
 * placeholder, font size, commands and applied-state flags as bindable properties. Text edits from
 * the inner search bar are forwarded unchanged through the SearchViewTextChanged event. Font size
 * and the two applied flags have change callbacks that update named XAML elements directly. The
 * applied flags switch their icon between the TertiaryColor and PrimaryColor application
 * resources.
 */
using System.Windows.Input;
using NordeTor.UI.Resources;

namespace NordeTor.UI.Controls.Components;

public partial class SearchView : ContentView
{
    public SearchView()
    {
        // Must run first, because the named elements used below and in the change callbacks are
        // only assigned once the XAML is loaded.
        InitializeComponent();
        // On WinUI only, TitleViewContent gets a transparent background. Other platforms keep
        // whatever the markup sets.
        if(DeviceInfo.Current.Platform ==  DevicePlatform.WinUI)
        {
            TitleViewContent.BackgroundColor = Microsoft.Maui.Graphics.Colors.Transparent;
        }
    }
    public bool IsFilterOptionVisible
    {
        get => (bool)GetValue(IsFilterOptionVisibleProperty);
        set => SetValue(IsFilterOptionVisibleProperty, value);
    }
    public bool IsFilterOptionApplied
    {
        get => (bool)GetValue(IsFilterOptionAppliedProperty);
        set => SetValue(IsFilterOptionAppliedProperty, value);
    }
    public bool IsSortOptionApplied
    {
        get => (bool)GetValue(IsSortOptionAppliedProperty);
        set => SetValue(IsSortOptionAppliedProperty, value);
    }

   

    /// <summary>
    /// Two-way by default with an empty-string default, so a bound view model both receives typed
    /// text and can push text into the view.
    /// </summary>
    public string SearchText
    {
        get => (string)GetValue(SearchTextProperty);
        set => SetValue(SearchTextProperty, value);
    }

    public ICommand FilterCommand
    {
        get => (ICommand)GetValue(FilterCommandProperty);
        set => SetValue(FilterCommandProperty, value);
    }

    public ICommand SortCommand
    {
        get => (ICommand)GetValue(SortCommandProperty);
        set => SetValue(SortCommandProperty, value);
    }

    public string PlaceholderText
    {
        get => (string)GetValue(PlaceholderTextProperty);
        set => SetValue(PlaceholderTextProperty, value);
    }
    public delegate void SearchViewTextChangedHandler(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e);
    public event SearchViewTextChangedHandler? SearchViewTextChanged;

    /// <summary>
    /// Re-raises the inner search bar's change with the original sender and arguments. With no
    /// subscribers it does nothing.
    /// </summary>
    private void OnSearchTextChanged(object sender, Microsoft.Maui.Controls.TextChangedEventArgs e)
    {
        SearchViewTextChanged?.Invoke(sender,e);
    }

    /// <summary>
    /// Pushes each new size onto searchBar through its InputView base. It runs only when the value
    /// changes, so the 17.0 default is not applied here.
    /// </summary>
    private static void OnSerachViewFonChanged(BindableObject bindable, object oldValue, object newValue)
    {
        ((bindable as SearchView).searchBar as Microsoft.Maui.Controls.InputView).FontSize = (double)newValue;
    }
    public double TextFontSize
    {
        get => (double)GetValue(TextFontSizeProperty);
        set => SetValue(TextFontSizeProperty, value);
    }


    public static readonly BindableProperty SearchTextProperty =
        BindableProperty.Create(nameof(SearchText), typeof(string), typeof(SearchView), string.Empty, BindingMode.TwoWay);

    public static readonly BindableProperty FilterCommandProperty =
        BindableProperty.Create(nameof(FilterCommand), typeof(ICommand), typeof(SearchView), default(ICommand));

    public static readonly BindableProperty SortCommandProperty =
        BindableProperty.Create(nameof(SortCommand), typeof(ICommand), typeof(SearchView), default(ICommand));

    public static readonly BindableProperty PlaceholderTextProperty =
        BindableProperty.Create(nameof(PlaceholderText), typeof(string), typeof(SearchView), AppResources.MessageSearch);

    public static readonly BindableProperty TextFontSizeProperty =
        BindableProperty.Create(nameof(TextFontSize), typeof(double), typeof(SearchView), 17.0, propertyChanged: OnSerachViewFonChanged);

    /// <summary>
    /// Defaults to true and is two-way, so the filter option starts shown unless a binding sets it
    /// false.
    /// </summary>
    public static readonly BindableProperty IsFilterOptionVisibleProperty =
        BindableProperty.Create(nameof(IsFilterOptionVisible), typeof(bool), typeof(SearchView), true,BindingMode.TwoWay);

    /// <summary>
    /// Setting true colours filterIcon with TertiaryColor and false restores PrimaryColor. Because
    /// the default is false and callbacks fire only on change, the starting colour comes from the
    /// markup.
    /// </summary>
    public static readonly BindableProperty IsFilterOptionAppliedProperty =
      BindableProperty.Create(nameof(IsFilterOptionApplied), typeof(bool), typeof(SearchView), false, propertyChanged: (bindable, oldValue, newValue) =>
      {
          var view = bindable as SearchView;
          if (view?.filterIcon is not null)
          {
              view.filterIcon.TextColor = ((bool)newValue) ?
                  (Microsoft.Maui.Graphics.Color)Application.Current.Resources["TertiaryColor"] :
                  (Microsoft.Maui.Graphics.Color)Application.Current.Resources["PrimaryColor"];
          }
      });

    /// <summary>
    /// Applies the same colour rule as the filter flag to sortIcon, skipping the update if that
    /// element is not yet assigned.
    /// </summary>
    public static readonly BindableProperty IsSortOptionAppliedProperty =
     BindableProperty.Create(nameof(IsSortOptionApplied), typeof(bool), typeof(SearchView), false, propertyChanged: (bindable, oldValue, newValue) =>
     {
         var view = bindable as SearchView;
         if (view?.sortIcon is not null)
         {
             view.sortIcon.TextColor = ((bool)newValue) ?
                 (Microsoft.Maui.Graphics.Color)Application.Current.Resources["TertiaryColor"] :
                 (Microsoft.Maui.Graphics.Color)Application.Current.Resources["PrimaryColor"];
         }
     });

    
}
