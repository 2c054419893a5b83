/*
 * Maps a bound bool to one of two objects set on the instance: SuccessObject for true and
 * FailureObject for false.
 */
using System;
using System.Text;

namespace NordeTor.UI.Converters
{
    public class BoolToObjectConverter<T> : IValueConverter
    {
        public T SuccessObject { get; set; }
        public T FailureObject { get; set; }
        
        
        #region IValueConverter methods
        /// <summary>
        /// The value must be a bool, because null or another type fails at the cast.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => (bool)value ? SuccessObject : FailureObject;
        /// <summary>
        /// Converting back ignores the value and always reports true.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => true;
        #endregion
    }

    
}
