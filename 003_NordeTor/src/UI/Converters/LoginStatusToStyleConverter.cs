/*
 * Chooses a style resource for showing the cloud connection status. The converter parameter picks
 * between the rounded-container styles and the label styles, and the status picks error or warning
 * within that set.
 */
using LorraVex.Abstractions.Utilities;
using LorraVex.Cloud;
using System;
using System.Globalization;
using Microsoft.Maui.Controls;


namespace NordeTor.UI.Converters
{
    public class LoginStatusToStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any parameter other than the string "RoundedCornerView", including null, takes the
            // label styles in the else branch.
            if (parameter != null && parameter.Equals("RoundedCornerView"))
            {
                // The value must be a CloudConnectionStatus, because unboxing fails on null or
                // another type.
                CloudConnectionStatus cloudConnectionStatus = (CloudConnectionStatus)value;
                switch (cloudConnectionStatus)
                {
                    // Failure and Reason_NoInternet_NoData get the error style, and every other
                    // status falls to the warning style.
                    case CloudConnectionStatus.Failure:
                    case CloudConnectionStatus.Reason_NoInternet_NoData:
                        // Style keys are looked up by name, so they must match the keys defined in
                        // the app resources exactly.
                        return MauiUtilities.GetResource("RoundedCornerViewErrorStyle");
                    default:
                        return MauiUtilities.GetResource("RoundedCornerViewWarningStyle");
                }
            }
            else
            {
                // The label branch splits the statuses the same way as the rounded-container
                // branch.
                CloudConnectionStatus cloudConnectionStatus = (CloudConnectionStatus)value;
                switch (cloudConnectionStatus)
                {
                    case CloudConnectionStatus.Failure:
                    case CloudConnectionStatus.Reason_NoInternet_NoData:
                        return MauiUtilities.GetResource("LableErrorStyle");
                    default:
                        return MauiUtilities.GetResource("WarningLabelStyle");
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
