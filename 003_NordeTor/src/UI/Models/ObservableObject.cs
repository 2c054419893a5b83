using CommunityToolkit.Mvvm.ComponentModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace NordeTor.UI.Models
{
    /// <summary>
    /// Base for the UI models. Setters call SetProperty, so bindings hear only real changes.
    /// </summary>
    public class ObservableObject : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, bool forceUpdate = false,  [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            // An equal value leaves the field untouched and raises no event. The return value
            // tells the caller whether anything changed.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            //unless we're forcing a update, check that the value changed.
            if (!forceUpdate && backingStore?.Equals(value) == true)
                return false;

            //otherwise, set the value.
            backingStore = value;

            // onChanged runs after the new value is stored and before PropertyChanged is raised,
            // so handlers already see its effects.
            if (onChanged != null)
                onChanged();

            
            OnPropertyChanged(propertyName);
            return true;
        }


        /// <summary>
        /// Sets the value of the property, raising the change under the given name.
        /// </summary>
        protected bool SetProperty<T>(ref T backingStore, T value, string propertyName)
        {
            return SetProperty(ref backingStore, value, false, propertyName);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // The delegate is copied first, so a handler removed meanwhile cannot turn the invoke
            // into a null call.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            try
            {
                changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (Exception ex) { }
        }
    }
}
