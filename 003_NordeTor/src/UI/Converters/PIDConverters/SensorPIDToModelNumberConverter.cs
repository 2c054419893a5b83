/*
 * Produces a model label for the sensor attached to an ISensorPort. Only Bluetooth sensor ports
 * get a label: other port types get an empty string and non-port values get null. Its static
 * helper delegates to PIDToModelNumberConverter.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;
using LorraVex.Sensors;

namespace NordeTor.UI.Converters.PIDConverters;

public class SensorPIDToModelNumberConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Any value that is not an ISensorPort, including null, returns null before the cast
        // below.
        if (value is not LorraVex.Sensors.ISensorPort)
        {
            return null;
        }

        var sensorPort = value as ISensorPort;

        // Non-Bluetooth ports skip the switch and return an empty string.
        if (sensorPort.PortType == SensorPortType.BluetoothSensor)
        {
            // The switch uses the connected sensor's ModelNumber, while the first case also reads
            // its separate SensorPID property.
            var SensorPID = sensorPort.ConnectedSensor.ModelNumber;
            switch (SensorPID)
            {
                case 0x3000:
                    // The label is built from a fixed prefix, a literal "0" and the sensor's
                    // SensorPID. For example, a SensorPID of 2 gives a label ending in "-02".
                    return $"W-CTD-0{sensorPort.ConnectedSensor.SensorPID}";
                case 0x3002:
                    return "W-CT";
                case 0x3001:
                    return "W-TD";
                case 0x3004:
                    return "W-DO";
                default:
                    // Unknown model numbers fall back to uppercase hex, matching the format of
                    // PIDToModelNumberConverter's fallback.
                    return "Dev 0x" + sensorPort.ConnectedSensor.ModelNumber.ToString("X");
            }
        }
        return "";
    }

    public object ConvertBack(
        object value,
        Type targetType,
        object parameter,
        CultureInfo culture)
    {
        return 0;
    }

    /// <summary>
    /// This helper does not use this class's sensor table. It calls PIDToModelNumberConverter and
    /// returns that converter's device label for the number.
    /// </summary>
    public static string Convert(int modelNumber)
    {
        return (string)new PIDToModelNumberConverter().Convert(modelNumber, null, null, null);
    }
}
