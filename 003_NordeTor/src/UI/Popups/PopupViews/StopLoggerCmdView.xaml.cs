/*
 * MAUI content view whose contents come entirely from its paired XAML markup.
 */
using Microsoft.Maui.Controls;
using NordeTor.UI.Controls.Components;
using NordeTor.UI.MarkupExtensions;

namespace NordeTor.UI.Popups.PopupViews;

public partial class StopLoggerCmdView : ContentView
{
    public StopLoggerCmdView()
    {
        // Builds the XAML-declared elements; without this call the view stays empty.
        InitializeComponent();
    }
}
