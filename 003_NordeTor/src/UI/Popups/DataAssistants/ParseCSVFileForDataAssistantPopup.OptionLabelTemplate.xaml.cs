/*
 * Builds, in code, the view for one option item: a label that shows the item's Option text, cut
 * off at the end when too long, and turns bold in the PrimaryColor resource while IsSelected is
 * true.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace NordeTor.UI.Popups.DataAssistants;

public partial class ParseCSVFileForDataAssistantPopup : BasePopupPage
{
    private sealed partial class OptionLabelTemplate
    {
        internal object LoadDataTemplate()
        {
            var label = new Label
            {
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = new Thickness(5d, 0d)
            };
            label.SetBinding(Label.TextProperty, new Binding("Option"));

            // When IsSelected stops matching, the trigger's setters are undone and the label
            // returns to its normal weight and color.
            var selectedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsSelected"),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter
            {
                Property = Label.FontAttributesProperty,
                Value = FontAttributes.Bold
            });
            selectedTrigger.Setters.Add(new Setter
            {
                Property = Label.TextColorProperty,
                Value = new DynamicResource("PrimaryColor")
            });
            label.Triggers.Add(selectedTrigger);

            return label;
        }
    }
}
