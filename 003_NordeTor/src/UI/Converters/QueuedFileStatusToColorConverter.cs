/*
 * Colours a queued readout upload by its status. RedColor is used when the upload failed, and
 * TrafficSignYellowColor for any other status.
 */
using NordeTor.UI.Enums;

using System.Globalization;

namespace NordeTor.UI.Converters;

public class QueuedFileStatusToColorConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The value must be a QueuedUploadReadoutFileStatus, and both resource keys must hold
        // Color values.
        var status = (QueuedUploadReadoutFileStatus)value;
        return status == QueuedUploadReadoutFileStatus.FailedToUpload
            ? (Color)Application.Current.Resources["RedColor"]
            : (Color)Application.Current.Resources["TrafficSignYellowColor"];
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
