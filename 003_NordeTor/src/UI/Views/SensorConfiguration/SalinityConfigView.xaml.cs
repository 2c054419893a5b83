using CommunityToolkit.Maui.Views;
using LightInject;
using NordeTor.UI.Utilities;
using NordeTor.UI.Utilities.DynamicUI;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Views.SensorConfiguration;

/// <summary>
/// The SalinityConfigView is a UI Component of NordeTor. 
/// This component is responsible for obtaining input from the user.
/// For explanatory purposes, there has been an XML comments added to explain the component.
///
/// NOTE:
/// Each UI Component that inherits @ContentView must declare a public property called @ViewModel.
/// This property is used by other UI Components.
/// </summary>
public partial class SalinityConfigView : ContentView
{
    #region Local Variables

    private readonly UIUtilities _uiUtilities;

    #endregion
    
    #region Properties

    /// <summary>
    /// The ViewModel is what provides interaction between the data and the user
    /// All of our sensors have a ViewModel that interacts with the UI
    /// </summary>
    public DissolvedOxygenViewModel ViewModel => BindingContext as DissolvedOxygenViewModel;

    #endregion

    #region Constructor
    
    /// <summary>
    /// Initializes a new instance of the <see cref="SalinityConfigView"/> class.
    /// This constructor is called when the UI Component is loaded.
    /// </summary>
    public SalinityConfigView()
    {
        InitializeComponent();
        // Resolved from the container after InitializeComponent, so nothing triggered during XAML
        // loading may use it.
        _uiUtilities = Bootstrapper.Container.GetInstance<UIUtilities>();
    }

    #endregion

    #region Methods and Event Handlers

    /// <summary>
    /// Called when [binding context changed].
    /// </summary>
    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // Runs on every BindingContext change and subscribes without unsubscribing, so assigning a
        // new view model leaves the old one still wired to this view. A null or
        // non-DissolvedOxygenViewModel context makes ViewModel null and nothing is subscribed.
        if (ViewModel == null) return;
        ViewModel.HandleUpdateUI += ViewModel_HandleUpdateUI;
    }

    /// <summary>
    /// Called when the view model asks for a new layout, e.g. after a part of the expander is shown
    /// or hidden.
    /// </summary>
    private void ViewModel_HandleUpdateUI(object sender, EventArgs e)
    {
        // The view model may raise the event off the UI thread, so the relayout is posted to the
        // main thread.
        MainThread.BeginInvokeOnMainThread(salinity.ForceLayout);
    }

    /// <summary>
    /// Event called from the Expander control.
    /// When the expander expands, this closes all other expander controls
    /// and scrolls to the control being expanded.
    /// </summary>
    private  void Salinity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Collapsing, or any other property change, is ignored; only an expand closes the other
        // expanders and scrolls.
        if (e.PropertyName != Expander.IsExpandedProperty.PropertyName
            || !salinity.IsExpanded) return;
        
        _uiUtilities.CloseExpanderControls(salinity);
        _uiUtilities.ScrollToExpander(salinity);
    }

    /// <summary>
    /// Event handler that saves the configuration whenever the entered text changes.
    /// </summary>
    private void Entry_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Saves on every keystroke, including the initial binding update and partial input such as
        // an empty string, so SaveTapped must tolerate incomplete text. A cleared binding context
        // also resets the text, with no view model to save to.
        ViewModel?.SaveTapped();
    }

    #endregion
}
