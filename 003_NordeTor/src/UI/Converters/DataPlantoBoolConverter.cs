/*
 * Answers whether a device has no data plan. It finds the current user's organization whose name
 * matches the one kept in secure storage, then asks the organizations service for the device's
 * plan and returns true when none comes back.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

using LorraVex.Sensors;
using SQLite;
using Application = Microsoft.Maui.Controls.Application;
using System.Resources;
using NordeTor.BL.Helpers;
using NordeTor.UI.Utilities;
using LightInject;
using NordeTor.UI.Services.DatabaseService;

namespace NordeTor.UI.Converters
{
    public class DataPlantoBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The service is fetched from the dependency container on every conversion.
                var service = Bootstrapper.Container.GetInstance<IUserOrganizationsService>();
                // string.Equals here compares the names ordinally and with case.
                var org = GalraLio.Session.CurrentNghlUser.Organizations.FirstOrDefault(x => string.Equals(x.Name, SecureStorageUtility.NghlCurrentOrg));
                // The service call runs on a thread-pool task, and the converter blocks until it
                // ends, because Convert must return synchronously. A missing organization gives
                // false.
                if (org != null)
                    return Task.Run(() => service.GetDeviceDataPlan(value.ToString(), org.ID)).GetAwaiter().GetResult() == null;
                else return false;
            }
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }
}
