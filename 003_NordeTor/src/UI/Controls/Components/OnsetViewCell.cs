/*
 * Relays size changes of the cell's hosted view as an event carrying the cell's AutomationId and
 * the view's current height.
 */
namespace NordeTor.UI.Controls.Components
{
    public class OnsetViewCell : ViewCell
    {
        public event EventHandler<(string autoId, double ratio)> CellSizeChanged;
        public OnsetViewCell()
        {
        }

        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (propertyName == nameof(View) && View != null)
            {
                // Detaching before attaching keeps a single handler when the same view is assigned
                // again.
                View.SizeChanged -= View_SizeChanged;
                View.SizeChanged += View_SizeChanged;
            }

            base.OnPropertyChanged(propertyName);
        }

        private void View_SizeChanged(object sender, EventArgs e)
        {
            // The tuple's ratio value is the sender view's Height at the moment of the change.
            CellSizeChanged?.Invoke(this, ((this.AutomationId, (sender as View).Height)));
        }
    }
}
