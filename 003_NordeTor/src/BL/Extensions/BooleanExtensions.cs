/*
 * Case-insensitive check for the exact text true, where null gives false.
 */
using System;

namespace NordeTor.BL.Extensions
{
    public static class BooleanExtensions
    {
        public static bool BoolValue(this string str)
        {
            if (str == null)
                return false;

            // Only "true" in any casing passes: "TRUE" gives true, but " true" and "1" give false.
            return string.Equals(str.ToLower(), "true");
        }

        public static bool BoolValue(this object obj)
        {
            if (obj == null)
                return false;

            return obj.ToString().BoolValue();
        }
    }
}
