/*
 * Popup view that hands each tapped list item to its view model's reference-time command.
 */
using Microsoft.Maui.Controls;
using NordeTor.UI.ViewModels.ConfigViewModels;

namespace NordeTor.UI.Popups.PopupViews;

public partial class ReferenceTimeSelectionView : BasePopupView
{
    public ReferenceTimeSelectionView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// BindingContext must be a WaterParameterPopupViewModel; the tapped item is passed through
    /// unchanged.
    /// </summary>
    void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
    {
        (this.BindingContext as WaterParameterPopupViewModel).ReferenceTimeSelectedCommand.Execute (e.Item);
    }
}
