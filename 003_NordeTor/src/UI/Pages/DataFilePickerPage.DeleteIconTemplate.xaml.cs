/*
 * Builds a list item template whose only content is a white icon label filling a one-cell grid.
 * Tapping the label runs the page view model's DeleteCommand, passing the tapped item. The factory
 * runs once for each item, so each item gets its own grid, label and gesture recognizer.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Storage;
using NordeTor.UI.Models;
using NordeTor.UI.Services.NavigationService;
using NordeTor.UI.Utilities;
using NordeTor.UI.ViewModels;
using PubSub;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.ListView;

namespace NordeTor.UI.Pages;

public partial class DataFilePickerPage : ContentPage, IBackButtonNavigationAwarePage
{
    private DataTemplate CreateDeleteIconTemplate()
    {
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition(GridLength.Star) },
                RowDefinitions = { new RowDefinition(GridLength.Star) },
            };

            // Looks up the style in the page's resources first; the application's resources are
            // used only when this lookup finds nothing.
            Resources.TryGetValue("FontAwesomeIconFontStyle", out var iconStyle);

            var deleteLabel = new Label
            {
                Margin = new Thickness(5),
                FontSize = Microsoft.Maui.Controls.Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (iconStyle ?? Application.Current?.Resources["FontAwesomeIconFontStyle"]) as Style,
                Text = "\uf1f8",
                TextColor = Colors.White,
                VerticalTextAlignment = TextAlignment.Center,
            };
            Grid.SetRow(deleteLabel, 0);
            Grid.SetColumn(deleteLabel, 0);
            // A dynamic resource lets the background follow later changes to this resource key.
            deleteLabel.SetDynamicResource(VisualElement.BackgroundColorProperty, "ErrorMessageBackgroundColor");
            // An OptionKey of "abc" gives the AutomationId "abc-deleteIcon".
            deleteLabel.SetBinding(Element.AutomationIdProperty, new Binding("OptionKey", stringFormat: "{0}-deleteIcon"));

            var deleteTap = new TapGestureRecognizer();
            // The label's binding context is the list item, so the command is reached through the
            // element named "Self" and its BindingContext.
            deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteCommand", source: FindByName("Self")));
            // "." passes the bound item itself as the command parameter.
            deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteLabel.GestureRecognizers.Add(deleteTap);

            grid.Children.Add(deleteLabel);
            return grid;
        });
    }
}
