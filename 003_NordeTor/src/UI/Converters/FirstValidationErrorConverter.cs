/*
 * Shows the first message from a collection of validation errors. It returns null when the value
 * is not a string collection or the collection is empty.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Maui.Controls;

namespace NordeTor.UI.Converters
{
    public class FirstValidationErrorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var errorsHolder = value as ICollection<string>;
            if (errorsHolder == null || errorsHolder.Count <= 0)
                return null;

            // "First" means first in the collection's own enumeration order.
            return errorsHolder.ElementAt(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
