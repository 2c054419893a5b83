/*
 * Wraps a WidgetViewModel given at construction; Widget cannot be reassigned from outside.
 */
namespace NordeTor.UI.ViewModels.Dashboard
{
    public class WidgetDeletedMessage
    {
        public WidgetDeletedMessage(WidgetViewModel widget)
        {
            Widget = widget;
        }

        public WidgetViewModel Widget { get; private set; }
    }
}
