/*
 * Renders each list item as a wrapped label, up to three lines, showing its Option text, which
 * turns bold and uses the PrimaryColor resource while the item's IsSelected is true.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
namespace NordeTor.UI.Popups.DataAssistants;

public partial class ParseCSVFileForDataAssistantPopup : BasePopupPage
{
}
public class CheckedOptionTemplate : DataTemplate
{
    public CheckedOptionTemplate()
    {
        var tempate = new DataTemplate(() =>
        {
            var label = new Label
            {
                LineBreakMode = LineBreakMode.WordWrap,
                MaxLines = 3,
                Margin = new Thickness(5, 0)
            };
            label.SetBinding(Label.TextProperty, new Microsoft.Maui.Controls.Binding("Option"));

            // The setters apply only while IsSelected matches; when it stops matching they are
            // undone and the label returns to its default look.
            var trigger = new DataTrigger(typeof(Label))
            {
                Value = "True",
                Binding = new Microsoft.Maui.Controls.Binding() { Path = "IsSelected" },
                Setters =
                {
                    new Setter() { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter() { Property = Label.TextColorProperty, Value = new DynamicResource("PrimaryColor") }
                }
            };

            label.Triggers.Add(trigger);
            return label;
        });
        // Reuses the inner template's factory, so every item gets its own new label and trigger.
        LoadTemplate = tempate.LoadTemplate;
    }
}
