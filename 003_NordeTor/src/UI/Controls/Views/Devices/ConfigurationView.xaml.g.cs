#pragma warning disable
namespace NordeTor.UI.Controls.Views.Devices {
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    
    
    /// <summary>
    /// ConfigurationView
    /// </summary>
    public partial class ConfigurationView : global::Microsoft.Maui.Controls.ContentView {
        
        private DataTemplate CreateSectionItemTemplate() {
            return new DataTemplate(() => {
                var border = new Border();
                border.Style = FindResource("NormalListObjectStyle") as Style;
                border.SetBinding(Element.AutomationIdProperty, new Binding("CommandParam"));
                border.Triggers.Add(CreateSelectionTrigger(true, "SelectedListObjectStyle"));
                border.Triggers.Add(CreateSelectionTrigger(false, "NormalListObjectStyle"));
                
                var label = new Label {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(10d)
                };
                label.SetBinding(Label.TextProperty, new Binding("SectionHeader"));
                label.SetDynamicResource(Label.FontSizeProperty, "FontSizeSectionHeader");
                label.SetBinding(Element.AutomationIdProperty, new Binding("CommandParam"));
                label.Triggers.Add(CreateTextStateTrigger(true, true, "SelectedObjectTextStyleError"));
                label.Triggers.Add(CreateTextStateTrigger(true, false, "NormalObjectTextStyleError"));
                label.Triggers.Add(CreateTextStateTrigger(false, true, "SelectedObjectTextStyle"));
                label.Triggers.Add(CreateTextStateTrigger(false, false, "NormalObjectTextStyle"));
                
                border.Content = label;
                return new ViewCell { View = border };
            });
        }
        
        private DataTrigger CreateSelectionTrigger(bool isSelected, string styleKey) {
            var trigger = new DataTrigger(typeof(Border)) {
                Binding = new Binding("IsSelected"),
                Value = isSelected
            };
            trigger.Setters.Add(new Setter {
                Property = VisualElement.StyleProperty,
                Value = FindResource(styleKey)
            });
            return trigger;
        }
        
        private MultiTrigger CreateTextStateTrigger(bool isError, bool isSelected, string styleKey) {
            var trigger = new MultiTrigger(typeof(Label));
            trigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsError"), Value = isError });
            trigger.Conditions.Add(new BindingCondition { Binding = new Binding("IsSelected"), Value = isSelected });
            trigger.Setters.Add(new Setter {
                Property = VisualElement.StyleProperty,
                Value = FindResource(styleKey)
            });
            return trigger;
        }
        
        private object FindResource(string key) {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
