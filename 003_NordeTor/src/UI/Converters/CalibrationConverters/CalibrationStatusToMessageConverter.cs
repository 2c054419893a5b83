/*
 * Turns a calibration point status into a localized message from AppResources, testing stable,
 * unstable and pending in turn.
 */
using System.Globalization;
using NordeTor.UI.Resources;
using LorraVex.Devices.Calibration.pH;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    /// <summary>
    /// Converter for determining the description for the calibration point
    /// </summary>
    public class CalibrationStatusToMessageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pointStatus = (CalibrationPointStatus)value;

            // Stable and unstable reuse the same strings that ReadingStatusToMessageConverter
            // returns for READING_VALID and READING_VALID_UNSTABLE.
            if (pointStatus == CalibrationPointStatus.POINT_STATUS_STABLE)
            {
                return AppResources.MessageReadingStableStatus;
            }
            else if (pointStatus == CalibrationPointStatus.POINT_STATUS_UNSTABLE)
            {
                return AppResources.MessageReadingUnstableStatus;
            }
            else if (pointStatus == CalibrationPointStatus.POINT_STATUS_PENDING)
            {
                return AppResources.MessageReadingPendingStatus;
            }
            
            // Skipped shares this message with any status not tested above, so a status outside
            // the four named ones is shown as skipped.
            return AppResources.MessageReadingSkippedStatus;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
