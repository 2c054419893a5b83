/*
 * Holds one float value whose setter goes through SetProperty, inherited from ObservableObject,
 * rather than writing the field directly.
 */
using LorraVex.Common;
using NordeTor.UI.Models;

namespace NordeTor.UI.Popups
{
    public class Percentage : ObservableObject
    {
        private float _value;
        public float Value
        {
            get
            {
                return _value;
            }
            set
            {
                // The field is passed by ref so the inherited helper can assign it.
                SetProperty(ref _value, value);
            }
        }
        public Percentage()
        {

        }
    }
}
