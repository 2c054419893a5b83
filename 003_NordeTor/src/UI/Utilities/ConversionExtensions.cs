using System;
using System.IO;
using System.Linq;

namespace NordeTor.UI.Utilities
{
    /// <summary>
    /// Conversions of stored values for display and for file names.
    /// </summary>
    public static class ConversionExtensions
    {
        /// <summary>
        /// Reads a cloud time stamp, milliseconds since the Unix epoch, as a UTC instant.
        /// </summary>
        public static DateTimeOffset UnixTimeStampToDateTimeOffset(this long unixTimeStampMilliseconds)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(unixTimeStampMilliseconds);
        }

        /// <summary>
        /// Drops the characters the file system does not allow in a file name.
        /// </summary>
        public static string RemoveInvalidCharactersForFileName(this string fileName)
        {
            var invalidCharacters = Path.GetInvalidFileNameChars();
            return new string(fileName.Where(c => !invalidCharacters.Contains(c)).ToArray());
        }
    }
}
