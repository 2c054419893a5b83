/*
 * Maps a reading status to a short localized status message. Unlike
 * ReadingStatusToDescriptionConverter, the parameter plays no part.
 */
using System.Globalization;
using NordeTor.UI.Resources;
using LorraVex.Devices.Calibration;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// Converter for determining the description for the calibration point
    /// </summary>
    public class ReadingStatusToMessageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var readingStatus = (ReadingStatus)value;

            switch (readingStatus)
            {
                case ReadingStatus.READING_STABILIZING:
                    return AppResources.MessageReadingStablizingStatus;
                case ReadingStatus.READING_INVALID:
                    return AppResources.MessageReadingInvalidStatus;
                // READING_VALID and READING_CALIBRATING both return MessageReadingStableStatus,
                // the same string CalibrationStatusToMessageConverter shows for a stable point.
                case ReadingStatus.READING_VALID:
                    return AppResources.MessageReadingStableStatus;
                case ReadingStatus.READING_VALID_UNSTABLE:
                    // This string is also shared with the unstable case of
                    // CalibrationStatusToMessageConverter.
                    return AppResources.MessageReadingUnstableStatus;
                case ReadingStatus.READING_CALIBRATING:
                    return AppResources.MessageReadingStableStatus;
                default:
                    // Unlisted statuses give an empty message.
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
