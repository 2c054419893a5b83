/*
 * Code-behind for a ContentView whose layout is declared in XAML; it adds no behaviour.
 */
using CommunityToolkit.Mvvm.Input;
using NordeTor.UI.Controls.Components;


namespace NordeTor.UI.Popups.PopupViews;


public partial class StopLoggerCmdBtnRestartView : ContentView
{

    public StopLoggerCmdBtnRestartView()
    {
        // Builds the XAML-declared child elements; they do not exist before this call.
        InitializeComponent();
    }
}
