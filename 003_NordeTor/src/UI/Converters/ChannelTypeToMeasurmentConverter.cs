/*
 * Looks up the display label for a sensor type. It uses the enum's integer value as an index into
 * SensorLabels.STRING.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using LorraVex.Sensors;

namespace NordeTor.UI.Converters
{
    public class ChannelTypeToMeasurmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var sensorType = ((SensorType)value);
            // The value must be a SensorType whose number is a valid index into the label table.
            return SensorLabels.STRING[((int)sensorType)];

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
