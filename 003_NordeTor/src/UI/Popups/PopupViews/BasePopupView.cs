/*
 * Declares a ContentView subclass that adds nothing beyond an empty constructor.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Layouts;

namespace NordeTor.UI.Popups.PopupViews;

public class BasePopupView : ContentView
{
    public BasePopupView()
    {
    }
}
