using System;
using System.IO;
using System.Linq;
using LorraVex.Devices;
using NordeTor.UI.Constants;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Builds the names data files and exports are saved under. Names come without extension; the
    /// caller appends it.
    /// </summary>
    public static class FileUtility
    {
        #region Methods

        /// <summary>
        /// The name followed by the date in <see cref="AppConstants.FILE_NAME_FORMAT"/>. With both
        /// zones given, the date is read in the source zone and written in the target zone.
        /// </summary>
        public static string GetHoboFileName(string name, DateTime date, TimeZoneInfo sourceTimeZoneInfo = null, TimeZoneInfo targetTimeZoneInfo = null)
        {
            if (sourceTimeZoneInfo != null && targetTimeZoneInfo != null)
            {
                date = TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(date, DateTimeKind.Unspecified), sourceTimeZoneInfo, targetTimeZoneInfo);
            }

            return name + date.ToString(AppConstants.FILE_NAME_FORMAT);
        }

        /// <summary>
        /// Names the file after the logger's description, or its serial number when it has none or
        /// an empty one.
        /// </summary>
        public static string GetHoboFileName(IDevice device, DateTime date, TimeZoneInfo sourceTimeZoneInfo = null, TimeZoneInfo targetTimeZoneInfo = null)
        {
            var name = !string.IsNullOrEmpty(device.Properties.Description?.Value) ? device.Properties.Description.Value : device.Properties.SerialNumber.Value;
            return GetHoboFileName(name, date, sourceTimeZoneInfo, targetTimeZoneInfo);
        }

        /// <summary>
        /// Returns the path unchanged when no file of that name exists in its folder, whatever its
        /// extension; otherwise the first free name of the form "name (n)".
        /// </summary>
        public static string GetVersionedFileNameIfExist(this string filePathWithoutExtension)
        {
            var directory = Path.GetDirectoryName(filePathWithoutExtension);
            var name = Path.GetFileName(filePathWithoutExtension);

            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                return filePathWithoutExtension;

            bool Exists(string candidate) =>
                Directory.EnumerateFiles(directory).Any(f => Path.GetFileNameWithoutExtension(f) == candidate);

            if (!Exists(name))
                return filePathWithoutExtension;

            var version = 1;
            while (Exists($"{name} ({version})"))
            {
                version++;
            }

            return Path.Combine(directory, $"{name} ({version})");
        }

        #endregion
    }
}
