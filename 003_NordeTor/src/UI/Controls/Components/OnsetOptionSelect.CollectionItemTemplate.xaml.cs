/*
 * Builds the item template for this select control's collection, giving each item its option data
 * and the control's shared commands.
 */
namespace NordeTor.UI.Controls.Components
{
    public partial class OnsetOptionSelect : ContentView
    {
        private DataTemplate CreateCollectionItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var item = new OnsetOptionItem();
                // "." binds the whole collection element as the option.
                item.SetBinding(OnsetOptionItem.OptionProperty, new Binding("."));
                // Setting the source to this control makes the commands resolve on the control
                // rather than on the item's data context.
                item.SetBinding(OnsetOptionItem.ClickedCommandProperty, new Binding("Clicked", source: this));
                item.SetBinding(OnsetOptionItem.LongPressedCommandProperty, new Binding("LongPressed", source: this));
                item.SetBinding(OnsetOptionItem.ItemDeletedCommandProperty, new Binding("ItemDeletedInternal", source: this));
                return item;
            });
        }
    }
}
