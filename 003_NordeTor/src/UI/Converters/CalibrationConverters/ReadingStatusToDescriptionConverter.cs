/*
 * Turns a reading status into a localized description. A converter parameter equal to "Other"
 * switches the invalid and unstable cases to alternative resource strings, while the remaining
 * statuses ignore the parameter.
 */
using System.Globalization;
using NordeTor.UI.Resources;
using LorraVex.Devices.Calibration;

namespace NordeTor.UI.Converters.CalibrationConverters
{
    public class ReadingStatusToDescriptionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var readingStatus = (ReadingStatus)value;
            // The as cast leaves param null when the parameter is missing or not a string, which
            // makes isOther false.
            var param = parameter as string;

            // Only the exact, case-sensitive text Other sets the flag; "other" or " Other" do not.
            bool isOther = !string.IsNullOrWhiteSpace(param) && param == "Other";

            switch (readingStatus)
            {
                case ReadingStatus.READING_STABILIZING:
                    return AppResources.DescCaibrationStablising;
                case ReadingStatus.READING_INVALID:
                    // With the parameter, DescCalibrationInvalidNew replaces
                    // DescCaibrationInvalid; without it, the older string is used.
                    if (!isOther)
                        return AppResources.DescCaibrationInvalid;
                    else
                        return AppResources.DescCalibrationInvalidNew;
                case ReadingStatus.READING_VALID:
                    return AppResources.DescCaibrationValid;
                case ReadingStatus.READING_VALID_UNSTABLE:
                    if (!isOther)
                        return AppResources.DescCaibrationUnstable;
                    else return AppResources.DescCalibrationUnstableNew;
                case ReadingStatus.READING_CALIBRATING:
                    return AppResources.DescCalibrationCalibrating;
                // Any status not listed gives an empty string.
                default:
                    return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "";
        }
    }
}
